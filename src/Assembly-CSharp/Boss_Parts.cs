using UnityEngine;

using System.Collections;

using CYNOVIA.Common.Utils;



// 보스 파츠

public class Boss_Parts : MonoBehaviour {

	// Transform

	private Transform m_Transform;

	public Transform m_Trans {

		get {

			if (m_Transform == null) {

				m_Transform = transform;

			}

			return m_Transform;

		}

		set {

			m_Transform = value;

		}

	}

	// GameObject

	private GameObject m_Gameobject;

	public GameObject m_GO {

		get {

			if (m_Gameobject == null) {

				m_Gameobject = gameObject;

			}

			return m_Gameobject;

		}

		set {

			m_Gameobject = value;

		}

	}



	// 파츠 상태

	public enum BossPartsState {

		NONE,



		SHOT,		// 발사

		STOPSHOT,	// 발사 중지
		DEATH		// 부서질때 상태값

	}



	// 보스 파츠 파괴 이펙트

	public GameObject m_PartsDestroyEffect;



	// 보스 파츠 텍스쳐

	public Texture2D[] m_PartsTexArr;



	// 파츠 콜라이더

	private Collider m_PartsCollider;

	public Collider PartsCollider {

		get {

			if (m_PartsCollider == null) {

				m_PartsCollider = GetComponent<Collider> ();

			}

			return m_PartsCollider;

		}

	}



	// 보스 파츠 몇번째인지

	private int m_PartsIdx;

	public int PartsIdx {

		get {

			return m_PartsIdx;

		}

		set {

			m_PartsIdx = value;

		}

	}



	// 보스 파츠 렌더러

	public Renderer m_Renderer;



	// 사망 유무

	protected bool m_IsDeath;

	public bool IsDeath {

		get {

			return m_IsDeath;

		}

	}



	// 보스 파츠 체력

	public int m_HP;



	// 보스 본체

	private Boss m_Boss;



	// 보스 파츠용 타겟 설정

	private BossTarget m_Target;



	// 보스 파츠 상태

	private BossPartsState m_PartsState;

	public BossPartsState PartsState {

		get {

			return m_PartsState;

		}

		// The setter always calls SetPartsState. The base version does nothing; subclasses decide
		// what each state does.
		set {

			m_PartsState = value;



			SetPartsState(m_PartsState);

		}

	}



	// 피해량

	private int m_Damage;



	// 데미지 코루틴

	private Color colorStart = Color.white;

	private Color colorEnd = Color.black;

	private IEnumerator m_DamageRoutine;



	/// <summary>

	/// 보스 파츠 초기화.

	/// </summary>

	public virtual void InitBossParts (int p_Idx, int p_PartsHP, Boss p_Boss) {

		// Must run before any hit, because DamageCheck uses m_Boss and m_Target.
		m_Boss = p_Boss;

		// Writes the field directly so initialising does not trigger SetPartsState.
		m_PartsState =  BossPartsState.NONE;

		m_PartsIdx = p_Idx;

		// 파츠 체력 세팅

		m_HP = p_PartsHP;

		m_IsDeath = false;

		PartsCollider.enabled = true;



		// 파괴 이펙트 비활성

		if (m_PartsDestroyEffect != null) {

			m_PartsDestroyEffect.SetActive (false);

		}



		// Index 0 is the intact texture and index 1 the destroyed one, so the array needs at least
		// two entries.
		m_Renderer.material.mainTexture = m_PartsTexArr [0];



		// A BossTarget must exist under this part. DamageCheck marks it destroyed when the part
		// dies.
		m_Target = GetComponentInChildren<BossTarget> ();

	}



	/// <summary>

	/// 수동 발사

	/// </summary>

	public virtual void ManualShot () {}



	/// <summary>

	/// 보스 파츠 상태 변경.

	/// </summary>

	protected virtual void SetPartsState (BossPartsState p_State) {}



	/// <summary>

	/// 보스 파츠 사망.

	/// </summary>

	protected virtual void PartsDeath () {

		m_IsDeath = true;



		PartsCollider.enabled = false;



		// 파괴 이펙트 활성

		if (m_PartsDestroyEffect != null) {

			m_PartsDestroyEffect.SetActive (true);

		}



		m_Renderer.material.mainTexture = m_PartsTexArr [1];



		// 사운드 재생

		GalaxySoundManager.instance.PlayNormalSound(SfxName.sfx_enemy_explosion);

	}



	/// <summary>

	/// 보스 파츠 공격받는 곳.

	/// </summary>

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

						BulletObjectPoolManager.instance.Relese_Pool_Object (v_Bullet.name, v_Bullet);

					}



					DamageCheck (v_Bullet.m_GallgBullet.m_Power);

				}

			}

		}

	}



	/// <summary>

	/// 보스 파츠 데미지 체크.

	/// </summary>

	private void DamageCheck (int p_Damage) {

		// Parts take damage only while the boss is in PARTS. In any other state the bullet is
		// consumed with no damage.
		if (m_Boss.DamegeState == Boss.BossDamegeState.PARTS) {

			// Damage is capped at the HP left, so the UI never gets more than the part had. With
			// HP 30 and a hit of 50, 30 is reported.
			if (p_Damage > m_HP) {

				m_Damage = m_HP;

			} else {

				m_Damage = p_Damage;

			}

			

			m_HP -= m_Damage;



			if (m_HP <= 0) {

				m_HP = 0;

				PartsState = BossPartsState.DEATH;

				m_Target.m_IsTargetDestroy = true;



				m_Boss.AllPartsDeathCheck ();

			} else {

				// Only surviving hits flash; a killing hit goes straight to the death state.
				DamageEffect ();

			}



			// Sent on killing hits too, so the boss HP bar drops by the part's last HP.
			UiIngameController.instance.MessageHandler_enum (

				e_message_manager.e_message_inside_axf_ingame_ui_boss_damege,

				new mm_axf_collision_bullet (m_Damage));

		}

	}



	/// <summary>

	/// 보스 파츠 데미지 이펙트.

	/// </summary>

	private void DamageEffect () {

		if (m_DamageRoutine != null) {

			StopCoroutine (m_DamageRoutine);

		}



		m_DamageRoutine = _DamageEffect (0.5f);



		// 사운드 재생

		GalaxySoundManager.instance.PlayNormalSound(SfxName.sfx_enemy_hit);



		StartCoroutine (m_DamageRoutine);

	}



	private IEnumerator _DamageEffect (float p_Time) {

		float m_Timer = 0;

		while (true) {

			m_Timer += Time.deltaTime;

			// Same timing as the body flash. A 0.5 s fade reaches colorEnd once the summed
			// deltaTime is 0.5 or more.
			float v_Prograss = m_Timer / p_Time;

			Color v_Color = m_Renderer.material.GetColor ("_MultColor");

			v_Color = Color.Lerp (colorStart, colorEnd, v_Prograss);



			m_Renderer.material.SetColor("_MultColor",v_Color);



			if (v_Prograss >= 1) {

				break;

			}



			yield return null;

		}

	}

}
