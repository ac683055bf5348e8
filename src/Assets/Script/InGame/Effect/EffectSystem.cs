/*
 * Plays a pooled particle effect, either at a point or on a parent, and then returns itself to
 * EffectPoolManager. Awake gathers the child particle systems once. Each EffectStart overload
 * places the object, plays every gathered system and sets m_EffectStart. Unless m_Loop is set, it
 * also starts a single timer coroutine sized by GetEffectAllTime, and when the timer ends the
 * object is released under its GameObject name. OnEnable resets the started flag and the scale for
 * reuse, and OnDisable cancels a pending timer.
 */
using UnityEngine;

using System.Collections;

using CYNOVIA.Common.Utils;
public class EffectSystem : MonoBehaviour
{
    /// <summary>
    /// Cached on the first read of m_Trans; the setter can replace it with another Transform.
    /// </summary>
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
            this.m_Transform = value;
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
            this.m_Gameobject = value;
        }
    }
    /// <summary>
    /// Filled once in Awake, so particle systems added under this object later are never played or
    /// timed.
    /// </summary>
    ParticleSystem[] m_ParticleArr;

    bool m_EffectStart;
    public bool m_Loop;
    float m_Time;
    IEnumerator m_EffectCheckRoutine;

    void Awake()
    {
        m_ParticleArr = GetComponentsInChildren<ParticleSystem>();
    }


    void OnEnable()
    {
        m_EffectStart = false;
        // Scale goes back to one on each reuse from the pool.
        m_Trans.localScale = Vector3.one;
    }

    void OnDisable()
    {
        // A timer only exists after EffectStart on a non-looping effect, so this check skips
        // effects that were never started.
        if (m_EffectStart && m_EffectCheckRoutine != null)
        {
            StopCoroutine(m_EffectCheckRoutine);
            m_EffectCheckRoutine = null;
        }

    }

    public void EffectStart(Ship p_ParentShip, bool p_AddParent)
    {
        if (p_AddParent)
        {
            m_Trans.parent = p_ParentShip.m_Trans;
            m_Trans.localPosition = Vector3.zero;
        }
        else
        {
            m_Trans.position = p_ParentShip.m_Trans.position;
        }
        
        // Registers the effect in the ship's effect list; nothing in this class removes it, even
        // on release.
        p_ParentShip.m_ItemEffectList.Add(this);
        for (int i = 0; i < m_ParticleArr.Length; i++)
        {
            m_ParticleArr[i].Play();
        }
        m_EffectStart = true;
        if (!m_Loop)
        {
            EffectTimeCheck(GetEffectAllTime());
        }
    }

    public void EffectStart(Transform p_Parent, bool p_AddParent)
    {
        if (p_AddParent)
        {
            m_Trans.parent = p_Parent;
            m_Trans.localPosition = Vector3.zero;
        }
        else
        {
            m_Trans.position = p_Parent.position;
        }
        for (int i = 0; i < m_ParticleArr.Length; i++)
        {
            m_ParticleArr[i].Play();
        }
        m_EffectStart = true;
        if (!m_Loop)
        {
            EffectTimeCheck(GetEffectAllTime());
        }
    }

    public void EffectStart(Vector3 p_Vec)
    {
        m_Trans.position = p_Vec;

        for (int i = 0; i < m_ParticleArr.Length; i++)
        {
            // Passing false plays only this one system; its children are already in m_ParticleArr
            // and get their own call.
            m_ParticleArr[i].Play(false);
        }
        m_EffectStart = true;
        if (!m_Loop)
        {
            EffectTimeCheck(GetEffectAllTime());
        }
    }
    /// <summary>
    /// Returns the longest time any system needs, which is its duration plus start delay plus start
    /// lifetime, e.g. 1 + 0.2 + 0.5 = 1.7 seconds. m_Time is kept across calls and only grows, so a
    /// later call never returns less than an earlier one.
    /// </summary>
    public float GetEffectAllTime()
    {
        float v_Sum = 0;
        
        for (int i = 0; i < m_ParticleArr.Length; i++)
        {
            v_Sum = m_ParticleArr[i].main.duration + m_ParticleArr[i].main.startDelayMultiplier + m_ParticleArr[i].main.startLifetimeMultiplier;
            if (v_Sum > m_Time)
            {
                m_Time = v_Sum;
            }
        }
        return m_Time;
    }

    void EffectTimeCheck(float p_Time)
    {
        // Stopping the previous timer keeps only one release pending, so an old timer cannot
        // release a restarted effect early.
        if (m_EffectCheckRoutine != null)
        {
            StopCoroutine(m_EffectCheckRoutine);
            m_EffectCheckRoutine = null;
        }
        m_EffectCheckRoutine = _EffectTimeCheck(p_Time);
        StartCoroutine(m_EffectCheckRoutine);
    }

    IEnumerator _EffectTimeCheck(float p_Time)
    {
        yield return Yielders.Get(p_Time);
        m_EffectStart = false;
        DisableEffect();

    }
    void DisableEffect()
    {
        // The GameObject name is passed as the pool key, together with this component.
        EffectPoolManager.instance.Relese_Pool_Object(m_GO.name, this);
    }
}
