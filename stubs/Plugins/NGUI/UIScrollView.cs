// Stand-in for NGUI's UIScrollView: the content of a clipped panel, moved within the panel's clip region.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted
    }

    public Movement movement = Movement.Horizontal;

    UIPanel m_Panel;

    public UIPanel panel
    {
        get
        {
            if (m_Panel == null) m_Panel = GetComponent<UIPanel>();
            return m_Panel;
        }
    }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    // Moves the content back so that it covers the clip region; true when it had to move.
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null) return false;
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return false;

        Transform t = p.cachedTransform;
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, 0f);
        foreach (UIWidget w in widgets)
        {
            Vector2 half = w.localSize * 0.5f;
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = new Vector3(i < 2 ? -half.x : half.x, i % 2 == 0 ? -half.y : half.y, 0f);
                Vector3 c = t.InverseTransformPoint(w.cachedTransform.TransformPoint(corner));
                min = Vector3.Min(min, c);
                max = Vector3.Max(max, c);
            }
        }

        Vector4 clip = p.finalClipRegion;
        Vector2 offset = new Vector2(
            ConstrainAxis(min.x, max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f, true),
            ConstrainAxis(min.y, max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f, false));
        if (!canMoveHorizontally) offset.x = 0f;
        if (!canMoveVertically) offset.y = 0f;
        if (offset.sqrMagnitude < 0.0001f) return false;

        t.localPosition = t.localPosition + new Vector3(offset.x, offset.y, 0f);
        p.clipOffset = p.clipOffset - offset;
        return true;
    }

    // How far the content must move on one axis: a larger content leaves no gap at either end,
    // a smaller one starts at the clip's left (horizontal) or top (vertical).
    static float ConstrainAxis(float contentMin, float contentMax, float clipMin, float clipMax, bool horizontal)
    {
        if (contentMax - contentMin > clipMax - clipMin)
        {
            if (contentMin > clipMin) return clipMin - contentMin;
            if (contentMax < clipMax) return clipMax - contentMax;
            return 0f;
        }
        return horizontal ? clipMin - contentMin : clipMax - contentMax;
    }
}
