// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect m_Rect;
    float m_Value = 1f;

    UIRect cachedRect
    {
        get
        {
            if (m_Rect == null) m_Rect = GetComponent<UIRect>();
            return m_Rect;
        }
    }

    public float value
    {
        get { return cachedRect != null ? cachedRect.alpha : m_Value; }
        set
        {
            m_Value = value;
            if (cachedRect != null) cachedRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public override void SetStartToCurrentValue()
    {
        from = value;
    }
}
