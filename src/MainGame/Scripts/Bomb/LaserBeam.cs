/*
 * A laser bomb that attaches to the main ship and registers itself there while active. It deals
 * damage continuously through a stay-trigger collision. On Awake it raises m_BombTime to the
 * longest child particle span. After that time it clears the ship's reference and returns to the
 * pool.
 */
using UnityEngine;
using System.Collections;
using CYNOVIA.Common.Utils;

/// <summary>
/// 레이저빔 폭탄 클래스
/// </summary>
public class LaserBeam : Bomb
{
    BombCollisionStay m_BombCollision;

    protected override void _Awake()
    {
        ParticleSystem[] t_Particle = GetComponentsInChildren<ParticleSystem>();
        float t_Time = 0.0f;

        for (int i = 0; i < t_Particle.Length; i++)
        {
            // The span is duration plus start delay plus start lifetime; 2 + 0.5 + 1 gives 3.5
            // seconds, which replaces a serialized m_BombTime of 3.
            t_Time = t_Particle[i].main.duration + t_Particle[i].main.startDelayMultiplier + t_Particle[i].main.startLifetimeMultiplier;
            if(t_Time > m_BombTime)
            {
                m_BombTime = t_Time;
            }
        }

        m_BombCollision = SetCollision<BombCollisionStay>(m_Type);
    }

    public override void SetAndPlayBomb(BombType p_Type, int p_Damage)
    {
        // Parenting to the ship's transform at local zero makes the beam follow the ship.
        transform.parent = NormalSingleton<InGameManager>.instance.MainShip.m_Trans;
        transform.localPosition = Vector3.zero;
        NormalSingleton<InGameManager>.instance.MainShip.m_LaserBeam = this;
        // The collision takes the serialized m_Type rather than p_Type.
        m_BombCollision.SetBombCollision(p_Damage, m_Type);
        // Replaying a running beam restarts its timer, so it lasts a full m_BombTime from the new
        // call.
        if(m_BombPlayRoutine != null)
        {
            StopCoroutine(m_BombPlayRoutine);
            m_BombPlayRoutine = null;
        }

        m_BombPlayRoutine = BombPlayRoutine(m_BombTime);
        StartCoroutine(m_BombPlayRoutine);

        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ch_bomb_laser);
    }

    protected override IEnumerator BombPlayRoutine(float p_Time)
    {

        yield return Yielders.Get(p_Time);

        NormalSingleton<InGameManager>.instance.MainShip.m_LaserBeam = null;
        NormalSingleton<BombPoolManager>.instance.Relese_Pool_Object(name, this);
    }
}
