/*
 * Base component for a boss. It holds main-body HP, parts, renderer, table row and damage state,
 * and leaves ChangeState, GetState, SetDamageState and MessageHandler_Enum as virtual hooks for
 * subclasses. InitBoss loads HP from a table_Boss_Info row, initialises each Boss_Parts with its
 * index and HP, registers the boss targets with StageManager and sends the total HP to the UI.
 * Assigning DamegeState runs SetDamageState, which is how the body and part colliders drive
 * subclass behaviour. Death clears enemy bullets, awards score and possibly items, plays a sound
 * and notifies the UI and the data manager.
 */
using UnityEngine;



using CYNOVIA.Common.Utils;



// 보스

public class Boss : MonoBehaviour {

	// Transform

	private Transform m_Transform;

	/// <summary>
	/// Caches transform on first read; the setter can replace the cached value.
	/// </summary>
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



	// 보스 플레이 타입

	public enum BossPlayType {

		Normal,

		Hard,

		VeryHard

	}



	// 보스 상태

	public enum BossState {

		None,

		Enter,

		Ready,

		Idle,

		Wait,

		WaitReady,

		Death

	}



	// 보스 타입

	public enum BossType {

		None,			// 없음

		MiddleBoss,		// 중간보스

		MainBoss,		// 메인보스

	}

	public BossType m_BossType;



	// 보스 피해상태

	public enum BossDamegeState {

		NONE,			// 피해룰 받을수 없을때

		PARTS,			// 파츠가 있을때

		MAINBODY,		// 메인바디가 있을때

		MAINBODY_HALF,	// 메인바디 체력감소로 인해 추가패턴이 필요할 때

	}

	/// <summary>
	/// Writing this field directly skips SetDamageState, while the property does not.
	/// </summary>
	protected BossDamegeState m_BossDamegeState;

	public BossDamegeState DamegeState {

		get {

			return m_BossDamegeState;

		}

		set {

			m_BossDamegeState = value;



			// Runs on every assignment, even when the value is unchanged.
			SetDamageState(m_BossDamegeState);

		}

	}



	// 움직이는 스피드

	public float m_MoveSpeed;



	// 보스 메인 바디 체력

	public int m_MainBodyHP;

	private UIIngameScore v_UIScore;

	private int v_Score;





	// 보스 파츠

	public Boss_Parts[] m_Boss_Parts;



	// 보스 메인 바디 미사일 슈트 컨트롤러

	public UbhShotCtrl m_BodyShotCtrl;



	// 보스 애니메이터

	private Animator m_Animator;

	public Animator Animator {

		get {

			return m_Animator;

		}

	}



	// 보스 텍스쳐

	public Texture2D[] m_TexArr;



	// 보스 메인 바디 렌더

	public Renderer m_Renderer;



	// 보스 정보

	protected table_Boss_Info m_Boss_Info;

	public table_Boss_Info BossInfo {

		get {

			return m_Boss_Info;

		}

	}



	// 보스 정지

	private bool m_IsStop;

	/// <summary>
	/// Write-only. Setting true passes CoroutineHelper.wait_event a check that asks ChangeState for
	/// Wait and returns false while GetState is not Wait, and returns true once it is. Setting
	/// false only clears the flag. The base ChangeState does nothing and the base GetState returns
	/// 0.
	/// </summary>
	public bool IsStop {

		set {					

			m_IsStop = value;



			if (m_IsStop) {

				CoroutineHelper.instance.wait_event (

					() => {

						if (GetState () != (int)BossState.Wait) {

							ChangeState ((int)BossState.Wait);

							return false;

						}

						return true;

					},

					null

				);

			}

		}

	}



	// 전체 체력

	private int m_AllHp;



	// 스코어 세팅

	private table_Helper_Info m_Helper_Info;

	/// <summary>
	/// Percentage bonus summed in GetScore.
	/// </summary>
	private int m_Increase;



	void Awake () {

		_Awake ();

	}



	/// <summary>
	/// Virtual so subclasses can extend start-up; the animator is the first one found on this
	/// object or its children.
	/// </summary>
	protected virtual void _Awake () {

		m_Animator = GetComponentInChildren<Animator>();

		m_IsStop = false;

	}



	/// <summary>
	/// The receiver is added on enable and removed on disable, so messages are handled only while
	/// the boss is active.
	/// </summary>
	void OnEnable () {

		InitMessageManager();

	}



	void OnDisable () {

		ReleaseMessageManager();

	}



	/// <summary>
	/// The base listens for part-death messages; subclasses act on them by overriding
	/// MessageHandler_Enum.
	/// </summary>
	protected virtual void InitMessageManager () {

		MessageManager.instance.AddReceiver (

			MessageHandler_Enum,

			e_message_manager.e_message_inside_axf_ingame_boss_partsdeath);

	}



	private void ReleaseMessageManager () {

		MessageManager.SAFE_RemoveAllReceiver (MessageHandler_Enum);

	}



	protected virtual void MessageHandler_Enum (e_message_manager p_Msg, object p_Obj) {

	}



	/// <summary>

	/// 보스 세팅.

	/// </summary>

	public virtual void InitBoss (table_Boss_Info p_Info) {

		m_IsStop = false;

		m_AllHp = 0;



		// 테이블 정보

		m_Boss_Info = p_Info;



		// 메인 바디 체력

		m_MainBodyHP = p_Info.BossHP;

		// m_AllHp sums body and part HP. For example, a 1000 body with parts of 200 and 300 gives
		// 1500, which goes to the UI as the full bar.
		m_AllHp += p_Info.BossHP;



		// 파츠 체력 세팅

		for (int i = 0; i < m_Boss_Parts.Length; i++) {

			// PartsHP needs at least as many entries as m_Boss_Parts; index i pairs each part with
			// its HP.
			m_Boss_Parts [i].InitBossParts (i, p_Info.PartsHP [i], this);

			m_AllHp += p_Info.PartsHP [i];

		}



		// Replaces StageManager's target array with every BossTarget under this boss, including
		// those on parts.
		StageManager.instance.m_BossTargetArr = GetComponentsInChildren<BossTarget> ();



		UiIngameController.instance.MessageHandler_enum (

			e_message_manager.e_message_inside_axf_ingame_ui_boss_hp_set,

			new mm_axf_collision_bullet (m_AllHp));



		// Texture 0 is the intact look, so m_TexArr needs at least one entry.
		m_Renderer.material.mainTexture = m_TexArr[0];

	}



	/// <summary>

	/// 보스 죽음.

	/// </summary>

	public virtual void Death () {

		StageManager.instance.EnemyBulletAllClear ();



		GetScore ();

		GetItem ();



		// 사운드 재생

		GalaxySoundManager.instance.PlayNormalSound(SfxName.sfx_boss_explosion);



		UiIngameController.instance.MessageHandler_enum(

			e_message_manager.e_message_inside_axf_ingame_ui_boss_death, null);

		InGameDataManager.instance.MessageHandler_enum (

			e_message_manager.e_message_inside_axf_ingame_boss_death_accumulatecount, null);

	}



	protected bool IsParts () {

		return m_Boss_Parts.Length > 0;

	}



	public virtual void ChangeState (int p_EnumIdx) {}

	public virtual int GetState () {return 0;}



	/// <summary>

	/// 보스 파츠 데쓰 체크.

	/// </summary>

	public virtual bool AllPartsDeathCheck () {

		// Stops at the first living part; an empty parts array returns true.
		bool v_deathcheck = true;

		for (int i = 0; i < m_Boss_Parts.Length; i++) {

			if (!m_Boss_Parts [i].IsDeath) {

				v_deathcheck = false;

				break;

			}

		}

		return v_deathcheck;

	}



	protected virtual void SetDamageState (BossDamegeState p_State) {}



	private void GetScore () {

		v_Score = m_Boss_Info.Score;



		m_Helper_Info =

			InGameDataManager.instance.m_PlayerData.m_HelperInfo;

		m_Increase = 0;

		if (m_Helper_Info != null) {

			m_Increase += m_Helper_Info.ScoreIncrease;

		}



		if (InGameDataManager.instance.m_PlayerData.m_BoosterScore > 0) {

			m_Increase += InGameDataManager.instance.m_PlayerData.m_BoosterScore;

		}

		// m_Increase is a percent made of the helper's ScoreIncrease plus any positive booster.
		// For example, Score 5000 with 10 + 20 gives 5000 + round(1500) = 6500.
		v_Score += Mathf.RoundToInt(v_Score * (m_Increase * 0.01f));



		InGameDataManager.instance.IngameScoreAdd (v_Score);



		v_UIScore = UIIngamePoolManager.instance.Get_pool_object<UIIngameScore>("Label_Score");

		v_UIScore.SetPosition(m_Trans.position);

		v_UIScore.SetLabelText(v_Score.ToString());

		v_UIScore.PlayUI();

	}



	private void GetItem () {

		// Random.Range with ints excludes the upper bound, so the roll is 0 to 99. ItemDrop 30
		// succeeds on 30 values; 100 or more always drops and 0 or less never does.
		int v_ChancePer = Random.Range (0, 100);

		if (v_ChancePer < m_Boss_Info.ItemDrop) {

			Ingame_Infomation_Data v_Data = InGameDataManager.instance.m_IngameInfomationData;

			// Story mode uses ItemMin and ItemMax, Boss and Planet modes use BossItemMin and
			// BossItemMax, and any other type drops nothing.
			if (v_Data.m_IngameType == IngameType.StoryMode) {

				InGameItemManager.instance.GetIngameBossItem (m_Boss_Info.InGameItemGroup, 

					m_Boss_Info.ItemMin, m_Boss_Info.ItemMax, m_Trans.position);



			} else if (v_Data.m_IngameType == IngameType.BossMode) {

				InGameItemManager.instance.GetIngameBossItem (m_Boss_Info.InGameItemGroup, 

					m_Boss_Info.BossItemMin, m_Boss_Info.BossItemMax, m_Trans.position);

			} else if (v_Data.m_IngameType == IngameType.PlanetMode) {
				InGameItemManager.instance.GetIngameBossItem (m_Boss_Info.InGameItemGroup,
                    m_Boss_Info.BossItemMin, m_Boss_Info.BossItemMax, m_Trans.position);
            }
		}

	}

}
