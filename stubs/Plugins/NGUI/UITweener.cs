// Stand-in for NGUI's UITweener: moves a value from -> to over `duration` seconds after `delay`, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool m_Started;
    float m_DelayLeft;
    float m_Factor;
    float m_Direction = 1f;

    // Runs each frame while enabled: enabling a tween plays it.
    void Update()
    {
        float delta = Time.deltaTime;

        if (!m_Started)
        {
            m_Started = true;
            m_DelayLeft = delay;
        }

        if (m_DelayLeft > 0f)
        {
            m_DelayLeft -= delta;
            if (m_DelayLeft > 0f) return;
            delta = -m_DelayLeft;
            m_DelayLeft = 0f;
        }

        m_Factor += (duration > 0f ? delta / duration : 1f) * m_Direction;

        bool finished = false;
        if (style == Style.Loop)
        {
            if (m_Factor > 1f) m_Factor -= Mathf.Floor(m_Factor);
        }
        else if (style == Style.PingPong)
        {
            if (m_Factor > 1f)
            {
                m_Factor = 2f - m_Factor;
                m_Direction = -m_Direction;
            }
            else if (m_Factor < 0f)
            {
                m_Factor = -m_Factor;
                m_Direction = -m_Direction;
            }
        }
        else
        {
            finished = m_Direction > 0f ? m_Factor >= 1f : m_Factor <= 0f;
        }

        m_Factor = Mathf.Clamp01(m_Factor);
        OnUpdate(m_Factor);

        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void Play(bool forward)
    {
        m_Direction = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    // Back to the start of the current direction: the value is set to it and the delay starts again.
    public void ResetToBeginning()
    {
        m_Started = false;
        m_Factor = m_Direction < 0f ? 1f : 0f;
        OnUpdate(m_Factor);
    }

    public virtual void SetStartToCurrentValue()
    {
    }

    // Sets the tweened value for a factor between 0 (from) and 1 (to).
    protected abstract void OnUpdate(float factor);
}
