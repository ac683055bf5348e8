// Stand-in for NGUI's UILabel: a widget showing a text.
using UnityEngine;

public class UILabel : UIWidget
{
    public int fontSize = 16;

    [SerializeField] string m_Text = string.Empty;

    public string text
    {
        get { return m_Text; }
        set { m_Text = value ?? string.Empty; }
    }

    // The size the text takes when printed, estimated from its longest line and its line count.
    public Vector2 printedSize
    {
        get
        {
            if (m_Text.Length == 0) return Vector2.zero;
            string[] lines = m_Text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                if (line.Length > longest) longest = line.Length;
            }
            return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize);
        }
    }
}
