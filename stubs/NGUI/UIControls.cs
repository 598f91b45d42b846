// Stands in for the NGUI UI kit's panel, button, slider and spring panel. They only keep the
// values the game sets, for the start and the tests to read.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public int depth;

    // The clip rectangle as last given to SetRect.
    public (float x, float y, float width, float height) clipRect { get; private set; }

    public void SetRect(float x, float y, float width, float height)
    {
        clipRect = (x, y, width, height);
    }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

// The scroll view's spring animation; the game only turns it off.
public class SpringPanel : MonoBehaviour
{
}
