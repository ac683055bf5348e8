/*
 * Base for pooled bombs. Awake forwards to the overridable _Awake, and SetAndPlayBomb starts a
 * bomb. Two BombPlayRoutine overloads let subclasses choose a single wait or a move-then-wait
 * sequence. The default single-wait routine waits p_Time and returns the bomb to the pool.
 */
using UnityEngine;
using System.Collections;
using CYNOVIA.Common.Utils;

/// <summary>
/// 폭탄 기본 클래스
/// </summary>
public class Bomb : MonoBehaviour
{
    GameObject m_Gameobject;
    public GameObject m_GO { get { if (m_Gameobject == null) { m_Gameobject = gameObject; } return m_Gameobject; } set { m_Gameobject = value; } }

    public float m_BombTime;
    public BombType m_Type;

    protected IEnumerator m_BombPlayRoutine;

    void Awake()
    {
        _Awake();
    }

    protected virtual void _Awake() { }

    public virtual void SetAndPlayBomb(BombType p_Type, int p_Damage)
    {

    }

    protected virtual T SetCollision<T>(BombType p_Type) where T : BombCollision
    {
        T t_BombCollision = null;
        // Adds a new component of type T on each call, so calling twice leaves two collision
        // components.
        t_BombCollision = gameObject.AddComponent<T>();

        return t_BombCollision;
    }

    protected virtual IEnumerator BombPlayRoutine(float p_Time)
    {
        yield return Yielders.Get(p_Time);

        // The pool is keyed by this object's name.
        NormalSingleton<BombPoolManager>.instance.Relese_Pool_Object(name, this);
    }

    protected virtual IEnumerator BombPlayRoutine(float p_PlayTime, float p_Time)
    {
        yield return null;
    }
}
