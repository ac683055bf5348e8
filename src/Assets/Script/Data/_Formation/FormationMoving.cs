/*
 * Runtime holder of a built formation. It keeps the child markers in list order, hands out their
 * transforms by one-based index, and, after SetIsMove(true), sways itself and its children along
 * world x.
 */
using UnityEngine;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

public class FormationMoving : MonoBehaviour
{
    private Transform m_Transform;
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

    private GameObject m_Gameobject;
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

    public List<FormationObject> m_FormationList = new List<FormationObject>();

    /// <summary>
    /// One-based: p_Idx 1 returns element 0. A value of 0 or one above Count throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public Transform GetFormationPos(int p_Idx)
    {
        return m_FormationList[p_Idx - 1].Trans;
    }

    private bool m_IsMove;
    public float m_MovingSpeed = 1.0f;
    private float m_Timer;

    public void SetIsMove(bool p_Move)
    {
        m_IsMove = p_Move;
    }

    private void Update()
    {
        if (m_IsMove)
        {
            // Sets x to the sine of the accumulated time, an absolute value in [-1, 1] rather than
            // an offset from the start. At speed 1 one sway takes about 6.28 s. Pausing keeps
            // m_Timer, so the sway resumes at the same phase.
            m_Timer += m_MovingSpeed * Time.deltaTime;
            Vector3 p_Pos = transform.position;
            p_Pos.x = Mathf.Sin(m_Timer);
            transform.position = p_Pos;
        }
    }
}
