// Stand-in for NGUI's UISprite: a widget showing a sprite of an atlas, by name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] string m_SpriteName = string.Empty;

    public string spriteName
    {
        get { return m_SpriteName; }
        set { m_SpriteName = value; }
    }
}
