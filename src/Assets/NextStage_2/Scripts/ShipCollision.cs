/*
 * Turns trigger contacts on the player ship into game events. A spider web switches the Ship into
 * its Catched state. Enemy bullets show an impact effect and, unless penetrating, are pooled.
 * Bullets, boss bodies, boss parts and lasers send a player-hit message when the ship is not
 * protected by state or an active shield.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class ShipCollision : MonoBehaviour
{
	private Ship m_Ship;
	/// <summary>
	/// Assigned in the inspector and turned off on a web catch so no further triggers arrive.
	/// </summary>
	public Collider m_Collider;
	// Use this for initialization
	void Awake()
	{
		m_Ship = GetComponent<Ship>();
	}
	//충돌 체크
	void OnTriggerEnter(Collider p_Col)
	{
		switch (p_Col.tag) {
		//몬스터 거미줄
		case "SpiderWeb":
			// The Bugking is read from the web's root object and marked as having caught the ship.
			Bugking v_BugKing = p_Col.transform.root.GetComponent<Bugking>();
			m_Ship.m_CatchedEnemy = v_BugKing;
			v_BugKing.m_Catched = true;
			m_Collider.enabled = false;
			m_Ship.ShipState = ShipState.Catched;
			break;
		//적 총알에 충돌시
		case "EnemyBullet":
			UbhBullet v_Bullet = p_Col.GetComponent<UbhBullet>();
			//총알 이펙트 ->
			v_Bullet.m_GallgBullet.BulletEffect(GetPointOfContact(p_Col.transform));
			// Penetrating bullets stay active after the hit.
			if (!v_Bullet.m_GallgBullet.m_Penetrate) {
				NormalSingleton<BulletObjectPoolManager>.instance.Relese_Pool_Object(v_Bullet.name, v_Bullet);
			}
			// A bullet hit is ignored while Unbeatable or in SuperWarp. Otherwise it is sent when
			// there is no shield or the shield reports inactive.
			if(m_Ship.ShipState != ShipState.Unbeatable &&
			   m_Ship.ShipState != ShipState.SuperWarp) {
				if(m_Ship.m_Shield == null){
					TC_player_message_manager.send_hero_message(e_message_manager.e_message_inside_axf_ingame_player_hit, null);
				}
				else if (m_Ship.m_Shield != null && !m_Ship.m_Shield.ShieldActiveCheck()){
					TC_player_message_manager.send_hero_message(e_message_manager.e_message_inside_axf_ingame_player_hit, null);
				}
			}
			break;
		case "BossBody":
		case "BossParts":
		case "EnemyLaser":
			// Boss and laser contacts check only Unbeatable, so they still send a hit during
			// SuperWarp.
			if(m_Ship.ShipState != ShipState.Unbeatable) {
				if(m_Ship.m_Shield == null){
					TC_player_message_manager.send_hero_message(e_message_manager.e_message_inside_axf_ingame_player_hit, null);
				}
				else if (m_Ship.m_Shield != null && !m_Ship.m_Shield.ShieldActiveCheck()){
					TC_player_message_manager.send_hero_message(e_message_manager.e_message_inside_axf_ingame_player_hit, null);
				}
			}
			break;
		}
	}
	//적 총알 충돌 지점
	Vector3 GetPointOfContact(Transform p_Trans)
	{
	
		RaycastHit hit;
		// Casts from the bullet along its up axis; when the ray misses, the ship's own position is
		// used instead.
		if(Physics.Raycast(p_Trans.position,p_Trans.up,out hit))
		{
			return hit.point;
		}
		else
		{
			return transform.position;
		}
	}
}
