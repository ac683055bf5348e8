// Stand-in for NGUI's UIToggle: an on/off switch; within a group, only one is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    static List<UIToggle> s_Active = new List<UIToggle>();

    // The toggle whose onChange list is running.
    public static UIToggle current;

    // Toggles of the same group (above 0) are exclusive.
    public int group;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool m_Value;
    bool m_Started;

    // Before its Start a toggle only keeps the value it starts with.
    public bool value
    {
        get { return m_Value; }
        set
        {
            if (!m_Started)
            {
                m_Value = value;
                return;
            }
            if (m_Value == value) return;
            m_Value = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in s_Active.ToArray())
                {
                    if (other != null && other != this && other.group == group) other.value = false;
                }
            }
            UIToggle previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    // As NGUI does, a toggle sets its starting value at Start and runs onChange with it.
    void Start()
    {
        m_Started = true;
        bool start = m_Value;
        m_Value = !start;
        value = start;
    }

    void OnEnable()
    {
        s_Active.Add(this);
    }

    void OnDisable()
    {
        s_Active.Remove(this);
    }

    void OnClick()
    {
        if (!enabled) return;
        value = group != 0 ? true : !value;
    }
}
