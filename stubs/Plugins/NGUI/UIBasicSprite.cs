// Stand-in for NGUI's UIBasicSprite: what sprites and textures share, flip and fill amount.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally
    }

    [SerializeField] Flip m_Flip = Flip.Nothing;
    [SerializeField] float m_FillAmount = 1f;

    public Flip flip
    {
        get { return m_Flip; }
        set { m_Flip = value; }
    }

    public float fillAmount
    {
        get { return m_FillAmount; }
        set { m_FillAmount = Mathf.Clamp01(value); }
    }
}
