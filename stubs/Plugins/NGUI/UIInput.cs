// Stand-in for NGUI's UIInput: a text field; the typed text shows in its label, Submit runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    // The input whose onSubmit list is running.
    public static UIInput current;

    public UILabel label;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    [SerializeField] string m_Value = string.Empty;
    bool m_Selected;

    public string value
    {
        get { return m_Value; }
        set
        {
            m_Value = value ?? string.Empty;
            if (label != null) label.text = m_Value;
        }
    }

    // Has the keyboard focus.
    public bool isSelected
    {
        get { return m_Selected; }
        set { m_Selected = value; }
    }

    // What pressing Enter does: runs onSubmit.
    public void Submit()
    {
        UIInput previous = current;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = previous;
    }
}
