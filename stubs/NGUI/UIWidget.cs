// Stand-in for NGUI's UIWidget, UILabel, UISprite and UITexture (the UI plug-in): the drawn widgets, reduced to the values the game sets and reads.
using UnityEngine;

/// <summary>A drawn rectangle: size, tint and opacity. Nothing is rendered.</summary>
public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public Color color = new Color(1f, 1f, 1f, 1f);

    /// <summary>The alpha channel of <see cref="color"/>.</summary>
    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
    public string text = "";
}

/// <summary>A widget showing one sprite of an atlas, by name.</summary>
public class UISprite : UIWidget
{
    public string spriteName = "";
}

/// <summary>A widget showing a texture (the texture itself is not kept).</summary>
public class UITexture : UIWidget
{
}
