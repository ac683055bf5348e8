// Stand-in for NGUI's UIPopupList: a drop-down list of texts; choosing one changes value and runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
    // The list whose onChange list is running.
    public static UIPopupList current;

    public List<string> items = new List<string>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string m_Value;

    public string value
    {
        get { return m_Value; }
        set
        {
            if (m_Value == value) return;
            m_Value = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    public void AddItem(string text)
    {
        items.Add(text);
    }

    public void Clear()
    {
        items.Clear();
    }
}
