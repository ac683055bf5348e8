/*
 * Handles player bullets that hit the boss's main body. A hit inside the play area plays the
 * bullet's effect, sends a non-penetrating bullet back to the pool, and takes the bullet's power
 * off the boss's main-body HP. Damage counts only while the boss is in MAINBODY or MAINBODY_HALF.
 * Falling to half of BossHP moves the boss to MAINBODY_HALF, and reaching zero disables this
 * collider and calls Boss.Death. Each counted hit restarts a half-second fade of the renderer's
 * _MultColor from grey to black.
 */
using UnityEngine;

using System.Collections;

using CYNOVIA.Common.Utils;



// 보스 보더 콜라이더 [Player_Bullet]

public class Boss_Body_Collision : MonoBehaviour {

	/// <summary>
	/// Boss whose HP, damage state and renderer this collider reads and writes; it must be assigned
	/// before OnEnable, which uses its renderer.
	/// </summary>
	public Boss m_Boss;



	private Collider m_Collider;



	private Color colorStart = Color.white;

	private Color colorEnd = Color.black;

	private Color v_Color;

	/// <summary>
	/// Handle to the running tint fade, kept so that a new hit can stop the old fade first.
	/// </summary>
	private IEnumerator m_DamageRoutine;



	void Awake () {

		m_Collider = GetComponent<Collider> ();

		// Dark grey is where each hit flash starts; the fade returns to black, the resting tint.
		colorStart = new Color (0.33f, 0.33f, 0.33f, 1);

	}



	void OnEnable () {

		// Turns the collider back on, since DamageCheck switches it off at death.
		m_Collider.enabled = true;

		// Resets the tint to resting black in case a fade was cut off when the object was
		// disabled.
		m_Boss.m_Renderer.material.SetColor("_MultColor",colorEnd);

	}



	void OnTriggerEnter (Collider p_Col) {

		if (p_Col.CompareTag ("PlayerBullet")) {

			UbhBullet v_Bullet = p_Col.GetComponent<UbhBullet> ();

			Vector3 v_contactPoint = InGameCommonClass.GetPointOfContact (p_Col.transform);



			// A hit counts only below element 0's y and strictly between element 0's x and element
			// 1's x of the background area. Any other hit is ignored: the bullet is neither
			// released nor does it deal damage.
			if (v_contactPoint.y < InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr [0].y) {

				// 범위 벗어나면 취소

				if (v_contactPoint.x > InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr [0].x 

					&& v_contactPoint.x < InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr [1].x) {

					v_Bullet.m_GallgBullet.BulletEffect (v_contactPoint);



					// Penetrating bullets keep flying; the others go back to the pool.
					if (!v_Bullet.m_GallgBullet.m_Penetrate) {

						BulletObjectPoolManager.instance.Relese_Pool_Object (v_Bullet.name, v_Bullet);

					}



					DamageCheck (v_Bullet.m_GallgBullet.m_Power);

				}

			}

		}

	}



	/// <summary>

	/// 보스 메인 몸체 데미지 체크.

	/// </summary>

	private void DamageCheck (int p_Damage) {

		

		// For example, with BossHP 1000 and HP 520, a 30-power hit leaves 490, which is at or
		// below 500, so the state becomes MAINBODY_HALF. That setter then calls SetDamageState.
		if (m_Boss.DamegeState == Boss.BossDamegeState.MAINBODY) {

			m_Boss.m_MainBodyHP -= p_Damage;

			DamageEffect ();



			UiIngameController.instance.MessageHandler_enum (

				e_message_manager.e_message_inside_axf_ingame_ui_boss_damege,

				new mm_axf_collision_bullet (p_Damage));



			if (m_Boss.m_MainBodyHP <= m_Boss.BossInfo.BossHP * 0.5f) {

				m_Boss.DamegeState = Boss.BossDamegeState.MAINBODY_HALF;

			}

		} else if (m_Boss.DamegeState == Boss.BossDamegeState.MAINBODY_HALF) {

			// In NONE or PARTS neither branch runs, so the hit gives no damage, flash or sound.
			m_Boss.m_MainBodyHP -= p_Damage;



			UiIngameController.instance.MessageHandler_enum (

				e_message_manager.e_message_inside_axf_ingame_ui_boss_damege,

				new mm_axf_collision_bullet (p_Damage));



			DamageEffect ();

			if (m_Boss.m_MainBodyHP <= 0) {

				m_Boss.m_MainBodyHP = 0;

				// With the collider off, later bullets cannot call Death a second time.
				m_Collider.enabled = false;



				// 보스 데드 루틴 실행

				m_Boss.Death();

			}

		}

	}



	/// <summary>

	/// 보스 메인 몸체 데미지 이펙트.

	/// </summary>

	private void DamageEffect () {

		// Stopping the old fade keeps a single coroutine writing the color.
		if (m_DamageRoutine != null) {

			StopCoroutine (m_DamageRoutine);

		}



		m_DamageRoutine = _DamageEffect (0.5f);



		// 사운드 재생

		GalaxySoundManager.instance.PlayNormalSound(SfxName.sfx_enemy_hit);



		StartCoroutine (m_DamageRoutine);

	}



	/// <summary>
	/// Progress is elapsed deltaTime over p_Time; Color.Lerp clamps it, so the last frame lands
	/// exactly on colorEnd. At 60 fps, 0.5 s takes about 30 frames.
	/// </summary>
	private IEnumerator _DamageEffect (float p_Time) {

		float m_Timer = 0;

		while (true) {

			m_Timer += Time.deltaTime;

			float v_Prograss = m_Timer / p_Time;



			v_Color = m_Boss.m_Renderer.material.GetColor ("_MultColor");

			v_Color = Color.Lerp (colorStart, colorEnd, v_Prograss);

			m_Boss.m_Renderer.material.SetColor("_MultColor",v_Color);



			if (v_Prograss >= 1) {

				break;

			}



			yield return null;

		}

	}

}
