// Stand-in for NGUI's UIPanel: draws the widgets under it at its depth, clipped to its clip region.
using UnityEngine;

public class UIPanel : UIRect
{
    // Clip region as the inspector held it: center x, y and size width, height, in the panel's space.
    public Vector4 baseClipRegion;

    [SerializeField] float m_Alpha = 1f;
    [SerializeField] int m_Depth;
    [SerializeField] Vector2 m_ClipOffset = Vector2.zero;
    UIDrawCall m_DrawCall;

    public override float alpha
    {
        get { return m_Alpha; }
        set { m_Alpha = value; }
    }

    public int depth
    {
        get { return m_Depth; }
        set { m_Depth = value; }
    }

    public Vector2 clipOffset
    {
        get { return m_ClipOffset; }
        set { m_ClipOffset = value; }
    }

    public float width
    {
        get { return baseClipRegion.z; }
    }

    // The clip region in the panel's space: center (with the clip offset) and size.
    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + m_ClipOffset.x, baseClipRegion.y + m_ClipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    // Corners of the clip region in world space: bottom-left, top-left, top-right, bottom-right.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 region = finalClipRegion;
            float x0 = region.x - region.z * 0.5f;
            float y0 = region.y - region.w * 0.5f;
            float x1 = x0 + region.z;
            float y1 = y0 + region.w;
            Transform t = cachedTransform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x0, y0, 0f)),
                t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y0, 0f))
            };
        }
    }

    public UIDrawCall drawCall
    {
        get
        {
            if (m_DrawCall == null)
            {
                m_DrawCall = GetComponent<UIDrawCall>();
                if (m_DrawCall == null) m_DrawCall = gameObject.AddComponent<UIDrawCall>();
            }
            return m_DrawCall;
        }
    }
}
