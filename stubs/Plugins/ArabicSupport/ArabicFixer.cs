// Stand-in for ArabicSupport's ArabicFixer: writes Arabic letters in their joined forms (Unicode Arabic Presentation Forms-B,
// with the lam-alef ligatures) and puts each line in display order for a left-to-right renderer; lines without Arabic come back unchanged.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Joining type of each character U+0621..U+064A: U joins nothing, R joins only the letter before it,
        // D joins both sides, T (tatweel) joins both sides and keeps its shape, '-' is not a letter.
        const string m_JoiningTypes = "URRRRDRDRDDDDDRRRRDDDDDDDD-----TDDDDDDDRRD";
        const char m_FirstLetter = '\u0621';
        const char m_Lam = '\u0644';
        const string m_Mirrored = "()[]{}<>";

        // First presentation form of each letter (isolated, then final, initial, medial as its type has them).
        static readonly char[] m_FirstForms = BuildFirstForms();

        static char[] BuildFirstForms()
        {
            char[] v_Forms = new char[m_JoiningTypes.Length];
            int v_Next = 0xFE80;
            for (int i = 0; i < m_JoiningTypes.Length; i++)
            {
                char v_Type = m_JoiningTypes[i];
                if (v_Type == 'U' || v_Type == 'R' || v_Type == 'D')
                {
                    v_Forms[i] = (char)v_Next;
                    v_Next += v_Type == 'U' ? 1 : v_Type == 'R' ? 2 : 4;
                }
                else
                {
                    v_Forms[i] = (char)(m_FirstLetter + i);
                }
            }
            return v_Forms;
        }

        public static string Fix(string p_Text)
        {
            return Fix(p_Text, false, false);
        }

        public static string Fix(string p_Text, bool p_ShowTashkeel, bool p_UseHinduNumbers)
        {
            string[] v_Lines = p_Text.Split('\n');
            for (int i = 0; i < v_Lines.Length; i++)
            {
                v_Lines[i] = FixLine(v_Lines[i], p_ShowTashkeel, p_UseHinduNumbers);
            }
            return string.Join("\n", v_Lines);
        }

        static string FixLine(string p_Line, bool p_ShowTashkeel, bool p_UseHinduNumbers)
        {
            bool v_HasArabic = false;
            foreach (char c in p_Line)
            {
                v_HasArabic |= JoiningType(c) != '-';
            }
            if (!v_HasArabic)
            {
                return p_Line;
            }

            // Shape: one cluster per base character (its marks follow it), with its direction: R, L or N (neutral).
            List<string> v_Clusters = new List<string>();
            List<char> v_Directions = new List<char>();
            int v_SkipIndex = -1;
            for (int i = 0; i < p_Line.Length; i++)
            {
                char c = p_Line[i];
                if (i == v_SkipIndex)
                {
                    continue;
                }
                if (IsTashkeel(c))
                {
                    if (p_ShowTashkeel && v_Clusters.Count > 0)
                    {
                        v_Clusters[v_Clusters.Count - 1] += c;
                    }
                    continue;
                }

                char v_Type = JoiningType(c);
                if (v_Type != '-')
                {
                    int v_Prev = NeighbourIndex(p_Line, i, -1);
                    int v_Next = NeighbourIndex(p_Line, i, 1);
                    bool v_JoinsPrev = v_Type != 'U' && v_Prev >= 0 && JoinsNextLetter(p_Line[v_Prev]);
                    int v_LamAlef = c == m_Lam && v_Next >= 0 ? LamAlefForm(p_Line[v_Next]) : 0;
                    if (v_LamAlef != 0)
                    {
                        v_Clusters.Add(((char)(v_LamAlef + (v_JoinsPrev ? 1 : 0))).ToString());
                        v_SkipIndex = v_Next;
                    }
                    else
                    {
                        bool v_JoinsNext = JoinsNextLetter(c) && v_Next >= 0 && JoiningType(p_Line[v_Next]) != '-' && JoiningType(p_Line[v_Next]) != 'U';
                        v_Clusters.Add(Shape(c, v_JoinsPrev, v_JoinsNext).ToString());
                    }
                    v_Directions.Add('R');
                }
                else if (c >= '0' && c <= '9')
                {
                    v_Clusters.Add((p_UseHinduNumbers ? (char)(c - '0' + '\u0660') : c).ToString());
                    v_Directions.Add('L');
                }
                else if (c >= '\u0600' && c <= '\u06FF')
                {
                    v_Clusters.Add(c.ToString());
                    v_Directions.Add(c >= '\u0660' && c <= '\u0669' ? 'L' : 'R');
                }
                else
                {
                    v_Clusters.Add(c.ToString());
                    v_Directions.Add(char.IsLetterOrDigit(c) ? 'L' : 'N');
                }
            }

            // A neutral between two left-to-right runs reads left to right; any other is part of the right-to-left line.
            for (int i = 0; i < v_Directions.Count; i++)
            {
                if (v_Directions[i] == 'N')
                {
                    bool v_LeftToRight = StrongDirection(v_Directions, i, -1) == 'L' && StrongDirection(v_Directions, i, 1) == 'L';
                    v_Directions[i] = v_LeftToRight ? 'L' : 'n';
                }
            }

            // Display order: the whole line reversed, each left-to-right run kept in reading order.
            StringBuilder v_Result = new StringBuilder(p_Line.Length);
            int v_Index = v_Clusters.Count - 1;
            while (v_Index >= 0)
            {
                if (v_Directions[v_Index] == 'L')
                {
                    int v_RunEnd = v_Index;
                    while (v_Index >= 0 && v_Directions[v_Index] == 'L')
                    {
                        v_Index--;
                    }
                    for (int k = v_Index + 1; k <= v_RunEnd; k++)
                    {
                        v_Result.Append(v_Clusters[k]);
                    }
                }
                else
                {
                    v_Result.Append(Mirror(v_Clusters[v_Index]));
                    v_Index--;
                }
            }
            return v_Result.ToString();
        }

        static char JoiningType(char c)
        {
            int v_Index = c - m_FirstLetter;
            return v_Index >= 0 && v_Index < m_JoiningTypes.Length ? m_JoiningTypes[v_Index] : '-';
        }

        static bool JoinsNextLetter(char c)
        {
            char v_Type = JoiningType(c);
            return v_Type == 'D' || v_Type == 'T';
        }

        static bool IsTashkeel(char c)
        {
            return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
        }

        // Index of the nearest character before (p_Step -1) or after (p_Step 1) p_Index that is not a mark, or -1.
        static int NeighbourIndex(string p_Line, int p_Index, int p_Step)
        {
            for (int i = p_Index + p_Step; i >= 0 && i < p_Line.Length; i += p_Step)
            {
                if (!IsTashkeel(p_Line[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        static char Shape(char c, bool p_JoinsPrev, bool p_JoinsNext)
        {
            char v_Isolated = m_FirstForms[c - m_FirstLetter];
            if (JoiningType(c) == 'T')
            {
                return v_Isolated;
            }
            if (p_JoinsPrev && p_JoinsNext)
            {
                return (char)(v_Isolated + 3);
            }
            if (p_JoinsNext)
            {
                return (char)(v_Isolated + 2);
            }
            return p_JoinsPrev ? (char)(v_Isolated + 1) : v_Isolated;
        }

        // Isolated lam-alef ligature for the alef that follows a lam (its final form is the next code), or 0.
        static int LamAlefForm(char p_Alef)
        {
            switch (p_Alef)
            {
                case '\u0622': return 0xFEF5;
                case '\u0623': return 0xFEF7;
                case '\u0625': return 0xFEF9;
                case '\u0627': return 0xFEFB;
            }
            return 0;
        }

        // The direction of the nearest strong character on one side; the line itself is right to left beyond its ends.
        static char StrongDirection(List<char> p_Directions, int p_Index, int p_Step)
        {
            for (int i = p_Index + p_Step; i >= 0 && i < p_Directions.Count; i += p_Step)
            {
                if (p_Directions[i] == 'L' || p_Directions[i] == 'R')
                {
                    return p_Directions[i];
                }
            }
            return 'R';
        }

        static string Mirror(string p_Cluster)
        {
            int v_Index = p_Cluster.Length == 1 ? m_Mirrored.IndexOf(p_Cluster[0]) : -1;
            return v_Index < 0 ? p_Cluster : m_Mirrored[v_Index ^ 1].ToString();
        }
    }
}
