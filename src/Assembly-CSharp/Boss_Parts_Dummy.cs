/*
 * Guard collider on a boss that stops player bullets without taking damage. A hit inside the play
 * area plays the bullet's effect, and a non-penetrating bullet is removed through BulletClear. It
 * has no HP and no boss reference, so hits here never change the boss.
 */
using UnityEngine;




// 보스 파트 가드

public class Boss_Parts_Dummy : MonoBehaviour {

	private Collider m_PartsCollider;

	/// <summary>
	/// Looks up the collider on first use and caches it.
	/// </summary>
	public Collider PartsCollider {

		get {

			if (m_PartsCollider == null) {

				m_PartsCollider = GetComponent<Collider> ();

			}

			return m_PartsCollider;

		}

	}



	void OnTriggerEnter (Collider p_Col) {

		if (p_Col.CompareTag ("PlayerBullet")) {

			UbhBullet v_Bullet = p_Col.GetComponent<UbhBullet> ();

			Vector3 v_contactPoint = InGameCommonClass.GetPointOfContact (p_Col.transform);



			if (v_contactPoint.y < InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr [0].y) {

				// 범위 벗어나면 취소

				if (v_contactPoint.x > InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr [0].x 

					&& v_contactPoint.x < InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr [1].x) {

					v_Bullet.m_GallgBullet.BulletEffect (v_contactPoint);



					if (!v_Bullet.m_GallgBullet.m_Penetrate) {

						v_Bullet.m_GallgBullet.BulletClear ();

					}

				}

			}

		}

	}

}
