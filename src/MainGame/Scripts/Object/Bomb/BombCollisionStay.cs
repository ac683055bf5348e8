/*
 * A bomb trigger that acts every physics step an object stays inside. It tells enemy bullets to
 * clear, sends the damage info to enemies, and sends the raw power to boss body and parts, so
 * damage repeats for as long as the overlap lasts.
 */
using UnityEngine;

public class BombCollisionStay : BombCollision
{
    Enemy m_Enemy;


    void OnTriggerStay(Collider p_Col)
    {
        if (p_Col.CompareTag("EnemyBullet"))
        {
            p_Col.gameObject.SendMessage("BulletClear", SendMessageOptions.DontRequireReceiver);
        }

        if (p_Col.CompareTag("Enemy"))
        {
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
