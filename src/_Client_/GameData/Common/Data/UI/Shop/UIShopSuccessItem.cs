/*
 * Shows a pooled floating label after a purchase. SetPosition places it and sets up a position
 * tween that rises by m_TweenHeight, and PlayUI restarts the fade and move tweens together. When
 * the alpha tween finishes, Remove hands the object back to the lobby pool under its GameObject
 * name. Callers set the position and text before calling PlayUI, as UIShop does.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class UIShopSuccessItem : MonoBehaviour
{
    private Transform m_Transform;
    private GameObject m_Gameobject;

    public UILabel m_Label;
    public TweenAlpha m_TweenAlpha;
    public TweenPosition m_TweenPos;
    public float m_TweenHeight;

    private UIPanel m_Panel;
    private int m_StartDepth;
    private int m_StartLabelDepth;

    /// <summary>
    /// Caches transform on its first read so later reads skip the lookup; the setter can replace
    /// the cached value.
    /// </summary>
    public Transform m_Trans
    {
        get
        {
            if (m_Transform == null)
            {
                m_Transform = transform;
            }
            return m_Transform;
        }
        set
        {
            m_Transform = value;
        }
    }

    public GameObject m_GO
    {
        get
        {
            if (m_Gameobject == null)
            {
                m_Gameobject = gameObject;
            }
            return m_Gameobject;
        }
        set
        {
            m_Gameobject = value;
        }
    }

    private void Awake()
    {
        // Registered once in Awake, so every play of the alpha tween, across pool reuses, ends by
        // returning the item to the pool.
        EventDelegate.Add(m_TweenAlpha.onFinished, Remove);
        m_TweenPos.worldSpace = true;
        m_Panel = GetComponent<UIPanel>();
        // The panel depth from the prefab is kept so that SetPosition can restore it when no depth
        // is given.
        m_StartDepth = m_Panel.depth;
    }

    public virtual void SetPosition(Vector3 p_Pos, int p_Depth = 0)
    {
        // Example: a p_Depth of 0 or less restores the start depth, while 50 puts the panel at
        // depth 50.
        if (p_Depth > 0)
        {
            m_Panel.depth = p_Depth;
        }
        else
        {
            m_Panel.depth = m_StartDepth;
        }
        m_Trans.position = new Vector3(p_Pos.x, p_Pos.y, m_Trans.position.z);
        // Z is kept from the current transform so only x and y move. The tween runs from p_Pos
        // upward by m_TweenHeight; for example, y 1.0 with a height of 0.2 ends at 1.2.
        m_TweenPos.from = new Vector3(p_Pos.x, p_Pos.y, m_Trans.position.z);
        float fY = p_Pos.y + m_TweenHeight;
        m_TweenPos.to = new Vector3(p_Pos.x, fY, m_Trans.position.z);
        m_TweenPos.value = new Vector3(p_Pos.x, p_Pos.y, m_Trans.position.z);
    }

    public void SetLabelText(string p_Text)
    {
        m_Label.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Text);
    }

    public virtual void PlayUI()
    {
        // Both tweens are reset before playing, so a reused pool object starts again from full
        // position and alpha rather than from where it last stopped.
        m_TweenAlpha.ResetToBeginning();
        m_TweenAlpha.PlayForward();
        m_TweenPos.ResetToBeginning();
        m_TweenPos.PlayForward();
    }

    public void Remove()
    {
        UILobbyPoolManager.instance.Relese_Pool_Object(m_GO.name, this);
    }
}
