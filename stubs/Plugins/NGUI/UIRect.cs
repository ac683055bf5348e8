// Stand-in for NGUI's UIRect: the base of widgets and panels, with cached object/transform and alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    GameObject m_GameObject;
    Transform m_Transform;

    public GameObject cachedGameObject
    {
        get
        {
            if (m_GameObject == null) m_GameObject = gameObject;
            return m_GameObject;
        }
    }

    public Transform cachedTransform
    {
        get
        {
            if (m_Transform == null) m_Transform = transform;
            return m_Transform;
        }
    }

    public abstract float alpha { get; set; }

    // The alpha seen on screen: this rect's alpha times that of the nearest rect above it.
    public float finalAlpha
    {
        get
        {
            Transform parent = cachedTransform.parent;
            UIRect parentRect = parent != null ? NGUITools.FindInParents<UIRect>(parent.gameObject) : null;
            return parentRect != null ? alpha * parentRect.finalAlpha : alpha;
        }
    }
}
