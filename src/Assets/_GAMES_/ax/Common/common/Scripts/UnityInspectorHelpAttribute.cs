/*
 * Attribute holding a help message and an optional title, which defaults to empty.
 */
using UnityEngine;

public class HelpAttribute : PropertyAttribute
{
    public string m_help_msg;
    public string m_title;

    public HelpAttribute(string p_msg, string p_title = "")
    {
        m_help_msg = p_msg;
        m_title = p_title;
    }
}
