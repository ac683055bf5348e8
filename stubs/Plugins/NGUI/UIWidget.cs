// Stand-in for NGUI's UIWidget: a drawn rectangle with color, alpha and size.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] Color m_Color = Color.white;
    [SerializeField] int m_Width = 100;
    [SerializeField] int m_Height = 100;

    public Color color
    {
        get { return m_Color; }
        set { m_Color = value; }
    }

    public override float alpha
    {
        get { return m_Color.a; }
        set { m_Color.a = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(m_Width, m_Height); }
    }

    // Shown on screen: enabled, on an active object, and not fully transparent.
    public bool isVisible
    {
        get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; }
    }

    // The draw call of the panel that draws this widget; none when no panel holds it.
    public UIDrawCall drawCall
    {
        get
        {
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            return panel != null ? panel.drawCall : null;
        }
    }
}
