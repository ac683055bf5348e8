/*
 * A bomb that adds an enter-trigger collision component on Awake. When played, it jumps to the
 * first move point, arms the collision with the damage, and slides to the second point on an
 * ease-in quart curve over m_BombTime. It then returns itself to the bomb pool.
 */
using UnityEngine;
using System.Collections;
using CYNOVIA.Common.Utils;

/// <summary>
/// 전체 폭탄 클래스
/// </summary>
public class AllAreaBomb : Bomb
{
    public Vector3[] m_MovePosArr;
    BombCollisionEnter m_BombCollision;

    protected override void _Awake()
    {
        m_BombCollision = SetCollision<BombCollisionEnter>(m_Type);
        // The collider stays enabled for m_BombTime seconds after each enable, the same length as
        // the move.
        m_BombCollision.m_ColliderTime = m_BombTime;
    }

    public override void SetAndPlayBomb(BombType p_Type, int p_Damage)
    {
        transform.position = m_MovePosArr[0];
        m_BombCollision.SetBombCollision(p_Damage, p_Type);

        m_BombPlayRoutine = BombPlayRoutine(m_BombTime);
        StartCoroutine(m_BombPlayRoutine);

        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ch_explosion);
    }

    protected override IEnumerator BombPlayRoutine(float p_MoveTime)
    {
        float m_Timer = 0;
        float v_Prograss = 0;
        // Progress is elapsed time over p_MoveTime, and the last frame may pass 1, for example
        // 0.98 plus a 0.05 step gives 1.03, which reaches the easing unclamped; z keeps the
        // current position's value.
        while (v_Prograss < 1f)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = m_Timer / p_MoveTime;

            Vector3 v_Pos = transform.position;
            v_Pos.x = TweenMath.EaseInQuart(m_MovePosArr[0].x, m_MovePosArr[1].x, v_Prograss); 
            v_Pos.y = TweenMath.EaseInQuart(m_MovePosArr[0].y, m_MovePosArr[1].y, v_Prograss);
            transform.position = v_Pos;

            yield return null;
        }

        NormalSingleton<BombPoolManager>.instance.Relese_Pool_Object(name, this);
    }
}
