/*
 * A bomb trigger that is live only for m_ColliderTime seconds after each enable. On entry it
 * returns enemy bullets to their pool and sends damage to enemies and boss parts.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class BombCollisionEnter : BombCollision
{
    public float m_ColliderTime;

    void OnEnable()
    {
        m_Collider.enabled = true;
        // A helper coroutine disables the collider after m_ColliderTime, so each enable opens one
        // timed hit window; with 2 seconds, only overlaps that begin in that span count.
        ax.util.AXDontDestroyObject<CYNOVIA.Common.Utils.CoroutineHelper>.instance.generate_coroutine_seconds(()=> m_Collider.enabled = false, m_ColliderTime);
    }

    private void OnTriggerEnter(Collider p_Col)
    {
        if (p_Col.CompareTag("EnemyBullet"))
        {
            UbhBullet t_Bullet = p_Col.GetComponent<UbhBullet>();
            NormalSingleton<BulletObjectPoolManager>.instance.Relese_Pool_Object(t_Bullet.name, t_Bullet);
        }

        if (p_Col.CompareTag("Enemy"))
        {
            // The damage info is refreshed before sending; enemies get the info object while boss
            // body and parts get the raw power.
            m_Damage_Info.m_Damage = m_Power;
            m_Damage_Info.m_Body = 0;
            p_Col.gameObject.SendMessage("DamageCheck", m_Damage_Info, SendMessageOptions.DontRequireReceiver);
        }

        if (p_Col.CompareTag("BossBody"))
        {
            p_Col.gameObject.SendMessage("DamageCheck", m_Power, SendMessageOptions.DontRequireReceiver);
        }

        if (p_Col.CompareTag("BossParts"))
        {
            p_Col.gameObject.SendMessage("DamageCheck", m_Power, SendMessageOptions.DontRequireReceiver);
        }
    }
}
