// Stands in for the NGUI UI kit's widgets: UIWidget (size, colour, alpha) and the three kinds the
// game uses, UISprite (an atlas sprite by name), UILabel (text) and UITexture (a texture). Nothing is
// drawn: each keeps what it is given so the start and the tests can read it back.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    // The widget's alpha is its colour's alpha.
    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ResizeFreely }

    public string text = "";
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;
    public Overflow overflowMethod = Overflow.ShrinkContent;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
