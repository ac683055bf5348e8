// Stand-in for NGUI's UIDrawCall: the render queue a panel draws its widgets at.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    int m_RenderQueue = 3000;

    public int renderQueue
    {
        get { return m_RenderQueue; }
        set { m_RenderQueue = value; }
    }
}
