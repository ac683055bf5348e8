/*
 * A bomb in two phases. First its projectile objects fly from the first to the second move point
 * on an ease-out quint curve over m_MoveTime. Then they hide and the explosion colliders appear
 * for m_BombTime, after which the bomb returns to the pool. OnEnable resets to the flight phase
 * each time a pooled bomb is reused. Every explosion collider is armed with the damage and type
 * before the flight starts.
 */
using UnityEngine;
using System.Collections;
using CYNOVIA.Common.Utils;

public class ExplosionBomb : Bomb
{
    public float m_MoveTime;
    public GameObject[] m_BombObjArr;
    public Vector3[] m_MovePosArr;
    public BombCollisionEnter[] m_ExplosionArr;
    float m_Timer;
    float v_Prograss;

    protected override void _Awake()
    {
        
    }


    void OnEnable()
    {
        SwichActive(true);
    }

    public override void SetAndPlayBomb(BombType p_Type, int p_Damage)
    {
        transform.position = m_MovePosArr[0];
        for (int i = 0; i < m_ExplosionArr.Length; i++)
        {
            m_ExplosionArr[i].SetBombCollision(p_Damage, p_Type);
        }

        m_BombPlayRoutine = BombPlayRoutine(m_MoveTime, m_BombTime);
        StartCoroutine(m_BombPlayRoutine);

        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ch_bomb_missile);
    }

    /// <summary>
    /// True shows the projectile objects and hides the explosion objects; false does the reverse.
    /// </summary>
    void SwichActive(bool p_Active)
    {
        for (int i = 0; i < m_BombObjArr.Length; i++)
        {
            m_BombObjArr[i].SetActive(p_Active);
        }

        for (int i = 0; i < m_ExplosionArr.Length; i++)
        {
            // Activating an explosion object runs its BombCollisionEnter OnEnable, which opens
            // that collider for its own m_ColliderTime.
            m_ExplosionArr[i].gameObject.SetActive(!p_Active);
        }
    }

    protected override IEnumerator BombPlayRoutine(float p_MoveTime, float p_Time)
    {
        // The timer and progress are fields, reset at the start of each run.
        m_Timer = 0;
        v_Prograss = 0;
        while (v_Prograss < 1f)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = m_Timer / p_MoveTime;

            Vector3 v_Pos = transform.position;
            v_Pos.x = TweenMath.EaseOutQuint(m_MovePosArr[0].x, m_MovePosArr[1].x, v_Prograss);
            v_Pos.y = TweenMath.EaseOutQuint(m_MovePosArr[0].y, m_MovePosArr[1].y, v_Prograss);
            transform.position = v_Pos;

            yield return null;
        }

        SwichActive(false);

        // Waits for the explosion phase before the bomb goes back to the pool.
        yield return Yielders.Get(p_Time);


        NormalSingleton<BombPoolManager>.instance.Relese_Pool_Object(name, this);
    }
}
