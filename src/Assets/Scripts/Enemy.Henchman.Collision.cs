/*
 * Handles trigger contacts on an enemy body from player bullets and from the player ship. A bullet
 * counts only if its estimated contact point lies inside the background bullet area. A counted
 * bullet plays its hit effect and returns to the pool unless it penetrates, and its power is sent
 * as damage unless the enemy is unbeatable. Touching the player hits the ship or its shield and
 * sends 9999 damage to the enemy. Damage is delivered by SendMessage to a DamageCheck method on
 * the same object.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class EnemyCollision : MonoBehaviour
{
    public Enemy m_Enemy;     //자신의 정보
    Ingame_Damage_Info m_Damage_Info; //데미지 정보
    #region Collision
    void Awake()
    {       // 충돌에서 사용되는 변수들
        m_Enemy = GetComponent<Enemy>();
    }

    Vector3 v_HitPos;
    RaycastHit hit;
    CYNOVIA.Common.Utils.mm_axf_collision_bullet m_Collision_Bullet = new CYNOVIA.Common.Utils.mm_axf_collision_bullet();



    void OnTriggerEnter(Collider p_Col)
    {
        if (p_Col.CompareTag("PlayerBullet"))
        {
            UbhBullet t_ubhBullet = p_Col.GetComponent<UbhBullet>();
            v_HitPos = GetPointOfContact(p_Col.transform);
            // The hit must be below the first area corner's y and between the two corners' x
            // values. A hit outside the area, for example above the top, does nothing: no effect,
            // no release and no damage.
            if (v_HitPos.y < CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].y && v_HitPos.x > CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].x && v_HitPos.x < CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[1].x)
            {
                t_ubhBullet.m_GallgBullet.BulletEffect(v_HitPos);
                if (!t_ubhBullet.m_GallgBullet.m_Penetrate)
                {
                    // Non-penetrating bullets go back to the pool before damage is applied;
                    // penetrating ones stay live and can hit other enemies.
                    CYNOVIA.Common.Utils.NormalSingleton<BulletObjectPoolManager>.instance.Relese_Pool_Object(t_ubhBullet.name, t_ubhBullet);
                }
                if (m_Enemy.State != Enemy_State.UNBEATABLE)
                {
                    m_Damage_Info.m_Damage = t_ubhBullet.m_GallgBullet.m_Power;
                    m_Damage_Info.m_Body = (int)BodyName.NONE;
                    // With DontRequireReceiver, the call is simply dropped if no component on this
                    // object has a DamageCheck method.
                    m_Enemy.SendMessage("DamageCheck", m_Damage_Info, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else if (p_Col.CompareTag("Player"))
        {
            // The ship is only affected when it exists and is not unbeatable. Without a shield a
            // player-hit message is sent; otherwise the shield handles the hit instead.
            if (CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.MainShip != null && CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.MainShip.ShipState != ShipState.Unbeatable)
            {
                if (CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.MainShip.m_Shield == null)
                {
                    TC_player_message_manager.send_hero_message(CYNOVIA.Common.Utils.e_message_manager.e_message_inside_axf_ingame_player_hit, null);
                }
                else
                {//쉴드가 있으면
                    CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.MainShip.m_Shield.ShieldCheckManual();
                }
            }
            if (m_Enemy.State != Enemy_State.UNBEATABLE)
            {
                // 9999 damage means a collision kills the enemy whenever its HP is 9999 or less;
                // for example, 30 HP drops to -9969.
                m_Damage_Info.m_Damage = 9999;
                m_Damage_Info.m_Body = (int)BodyName.NONE;
                m_Enemy.SendMessage("DamageCheck", m_Damage_Info, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    /// <summary>
    /// Casts a ray from the bullet along its up axis and returns the first point hit. If nothing is
    /// hit, it falls back to this enemy's own position, which then goes through the same area
    /// check.
    /// </summary>
    Vector3 GetPointOfContact(Transform p_Trans)
    {
        if (Physics.Raycast(p_Trans.position, p_Trans.up, out hit))
        {
            return hit.point;
        }
        return transform.position;
    }
    #endregion

}
