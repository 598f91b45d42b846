// Stands in for the NGUI UI kit's typewriter: types mFullText into the UILabel on its GameObject,
// charsPerSecond characters per second of game time, from the start each time it is enabled.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public string mFullText;
    public int charsPerSecond = 20;

    UILabel mLabel;
    float mTyped;       // characters due so far (fractional)
    int mShown;         // characters written to the label
    bool mDone;

    void OnEnable()
    {
        mLabel = GetComponent<UILabel>();
        mTyped = 0f;
        mShown = 0;
        mDone = false;
        if (mLabel != null) mLabel.text = "";
    }

    void Update()
    {
        if (mDone || mLabel == null) return;
        string full = mFullText ?? "";
        mTyped += Time.deltaTime * charsPerSecond;
        int n = System.Math.Min((int)mTyped, full.Length);
        if (n != mShown)
        {
            mShown = n;
            mLabel.text = full.Substring(0, n);
        }
        mDone = n == full.Length;
    }
}
