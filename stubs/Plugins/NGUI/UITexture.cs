// Stand-in for NGUI's UITexture: a widget showing a texture, with its UV rectangle.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture m_Texture;
    [SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture
    {
        get { return m_Texture; }
        set { m_Texture = value; }
    }

    public Rect uvRect
    {
        get { return m_Rect; }
        set { m_Rect = value; }
    }
}
