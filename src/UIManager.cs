using UnityEngine;

/// <summary>
/// Screen facts for the UI layouts.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager _instance;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// The screen's width per 9 of height, times 10, plus 9: 169 for 16:9, 189 for 18:9.
    /// </summary>
    public int ScreenRatio()
    {
        return Mathf.RoundToInt(Screen.width * 9f / Screen.height) * 10 + 9;
    }

    /// <summary>
    /// The UI view's width.
    /// </summary>
    public int Device_Width
    {
        get { return (int)sys._instance.m_phoneViewWid; }
    }
}
