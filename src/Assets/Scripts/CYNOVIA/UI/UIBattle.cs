/*
 * Drives the battle lobby screen: it shows the player's name and photo, a reward box with a fill
 * gauge or an opening effect, and countdown labels for the box reset, three boosters and a free
 * helper trial. It also shows badges and mode buttons that hand work to other singletons through
 * MessageManager messages. __Awake wires the button clicks and runs Init, which registers the
 * message receiver and draws the box and badges. Start then begins a chain of UI_State steps
 * (nickname, then the fighter, wing and helper trial end notices), and each step advances through
 * the UIState setter. OnEnable and regained focus restart the countdown coroutines, each held in a
 * field so a restart first stops the old one, and one StringBuilder is shared by every label
 * formatter.
 */
using UnityEngine;
using System;
using System.Collections;

using CYNOVIA.Common.Utils;

using System.Linq;

using System.Text;

/// <summary>
/// Derives from UiBaseObject with itself as the type argument; code outside this class reaches it
/// as NormalSingleton&lt;UIBattle&gt;.instance, as the trial popup callbacks below do.
/// </summary>
public class UIBattle : UiBaseObject<UIBattle>
{

	/// <summary>
	/// Shared by all label formatting here, the coroutines included; sharing works because each use
	/// clears it, fills it and copies ToString into a label without yielding in between.
	/// </summary>
	private StringBuilder m_StrBuilder = new StringBuilder();

	#region UiObject

	// 사용자 사진
	public UITexture m_UserPhoto;
	// 사용자 이름
	public UILabel m_UserNameLabel;

	// 선물 상자 게이지 퍼센트 텍스트
	public UILabel m_PresentBoxPercentLabel;

	// 사용자 사진 버튼
	public UIButton m_UserPhotoButton;
	// 세팅 버튼
	public UIButton m_SettingButton;
	// 보스모드 버튼
	public UIButton m_BossModeButton;
	// 스토리모드 버튼
	public UIButton m_StoryModeButton;
	// 선물 상자 버튼
	public UIButton m_PresentBoxButton;

	// 선물 상자 타이머 레이블
	public UILabel m_PresentBoxTimerLabel;
	// 선물 상자 현재 보유 박스 수
	public UILabel m_CurrentHaveBoxCountLabel;
	// 선물 상자 오픈 박스 수
	public UILabel m_OpenBoxCountLabel;

	// 선물 상자
	public GameObject[] m_PresentBoxObjectArr;
	// 선물 상자 닫힌 스프라이트
	public UISprite m_PresentBoxCloseSprite;
	// 선물 상자 게이지 스프라이트
	public UISprite m_PresentBoxGaugeSprite;
	// 선물 상자 오픈시 이펙트 스프라이트
	public UISprite[] m_PresentBoxOpenEffectArr;
	// 선물 상자 오픈시 이펙트 트윈 스케일
	public TweenScale[] m_PresentBoxOpenEffectTweenArr;
	// 선물 상자 오픈시 이펙트 트윈 알파
	public TweenAlpha[] m_PresentBoxOpenEffectTweenAlphaArr;

	/// <summary>
	/// Handles of the running countdown coroutines, kept so StopCoroutine can end the old instance
	/// before a new one starts and two loops never write the same label.
	/// </summary>
	private IEnumerator m_BoxRewardInitTimeRoutine = null;
	private IEnumerator m_BoosterGoldTimeRoutine = null;
	private IEnumerator m_BoosterScoreTimeRoutine = null;
	private IEnumerator m_BoosterPowerTimeRoutine = null;

	// 별모드버튼에 붙어있는 new뱃지
	public GameObject m_NoticeBadgeObject;
	// 도움말버튼에 붙어있는 new뱃지
	public GameObject m_HelpBadgeObject;
	// 별모드버튼에 붙어있는 Tweener
	public UITweener m_NoticeBadgeTweener;
	// 도움말버튼에 붙어있는 Tweener
	public UITweener m_HelpBadgeTweener;

	// 상점에서 무료체험중인 문구
	public GameObject m_FreeCheckMachineObject;
	// 하단부에있는 남은 무료체험시간 팝업오브젝트
	public GameObject m_FreeHelperObject;
	// 상단 Info 옆에 활성화되는 무료팝업 Label
	public UILabel[] m_FreeObjLabelArr;

	private UI_State m_UIState;
	private e_message_manager m_Message;
	// 보급상자 초기화 남은 시간
	private double m_BoxInitTime;
	// 무료체험 남은 시간
	private DateTime m_FreeHelperTime;
	/// <summary>
	/// Remaining helper trial time. FreeExperienceCheckRefrash sets it to the parsed expiry minus
	/// the current time, and _ExperienceTimer then lowers it by one second per tick.
	/// </summary>
	private TimeSpan m_FreeTimeSpan;
	/// <summary>
	/// Running helper trial countdown, stopped and replaced by ExperienceTimer.
	/// </summary>
	private IEnumerator m_Timer;
	// 선물상자
	private table_RewardBox_Battle_Info m_RewardBoxInfo;
	/// <summary>
	/// Copied from the user's game data in BoxCheck. The open count picks the reward box table row,
	/// and the box count is compared against that row's BoxNum.
	/// </summary>
	private int m_BoxCount = 0;
	private int m_BoxOpenCount = 0;
	// 프로그레스바 보유량
	private float m_Prograss;
	// 프로그레스바 퍼센트
	private int m_Percent = 0;
	/// <summary>
	/// Tint for the opening effect sprites, chosen by box type in BoxCheck.
	/// </summary>
	private Color m_BoxEffectColor = Color.white;

	[HideInInspector]
	public int m_MyHonorDataIndex;

	/// <summary>
	/// Write-only. Assigning any state but END stores it and runs UIStateCheck at once, so each
	/// step of the nickname and trial chain starts the next by assigning here. END is stored
	/// without dispatching and ends the chain.
	/// </summary>
	public UI_State UIState
	{
		set
		{
			m_UIState = value;

			if (m_UIState != UI_State.END)
			{
				UIStateCheck(m_UIState);
			}
		}
	}

	[HideInInspector]
	public HonorRankListPacket m_HonorRankListPacket;
	public UIDraggablePanel2 m_HalloOfFameScrollView;

	public UISprite[] m_BoosterItemArr;
	public UILabel[] m_BoosterLabelArr;
	[HideInInspector]
	public TimeSpan[] m_BoosterTimeSpanArr;

	#endregion

	protected override void __Awake()
	{
		EventDelegate.Add(m_UserPhotoButton.onClick, OnUserPhotoButtonClick);
		EventDelegate.Add(m_SettingButton.onClick, OnSettingButtonClick);
		EventDelegate.Add(m_BossModeButton.onClick, OnBossModeButtonClick);
		EventDelegate.Add(m_StoryModeButton.onClick, OnStoryModeButtonClick);
		EventDelegate.Add(m_PresentBoxButton.onClick, OnPresentBoxButtonClick);

		Init();
	}

	/// <summary>
	/// Hides both free trial objects before the state chain starts, so they appear only if
	/// FreeExperienceCheckRefrash turns them on.
	/// </summary>
	private void Start()
	{
		m_FreeCheckMachineObject.SetActive(false);
		m_FreeHelperObject.SetActive(false);

		// 초기화 상태 타입 시작
		UIState = UI_State.NICKNAME;

		DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_honorranklist);
	}

	/// <summary>
	/// Restarts the box reset and booster countdowns each time the screen is enabled, because Unity
	/// stops an object's coroutines when its GameObject is deactivated.
	/// </summary>
	private void OnEnable()
	{
		BoxRewardInitRefresh();
		BoosterTimeRefresh();
	}

	protected override void __Destroy()
	{
		DestroyVauleObject();

		base.__Destroy();

		release_message_manager();
	}

	/// <summary>
	/// Sets up the screen: registers for the friends-list message, redraws the reward box from
	/// current user data, asks FaceBookManager for the profile when logged in, refreshes both
	/// badges and hides every booster icon. BoosterTimeRefresh later shows the icons that still
	/// have time left.
	/// </summary>
	public override void Init()
	{
		base.Init();

		init_message_manager();

		// 박스 열린 상태 확인
		BoxCheck();

		// The profile is only requested here; Reflash applies the picture from FaceBookManager's
		// texture.
		if (DontDestroySingleton<FaceBookManager>.instance.IsFBLogin())
		{
			DontDestroySingleton<FaceBookManager>.instance.CallFaceBookUserProfile();
		}

		// Notice new Badge refrash
		NoticeBadgeRefresh();
		// Help new Badge refrash
		HelpBadgeRefresh();

		// 부스터 아이템 초기화
		BoosterItemInit();
	}

	/// <summary>
	/// Copies the login nickname to the label and shows FaceBookManager's user texture. When there
	/// is no texture the photo is cleared, so an earlier picture does not stay on screen.
	/// </summary>
	public override void Reflash()
	{
		base.Reflash();

		m_UserNameLabel.text = DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.NickName;

		if (DontDestroySingleton<FaceBookManager>.instance.m_UserTexture != null)
		{
			m_UserPhoto.mainTexture = DontDestroySingleton<FaceBookManager>.instance.m_UserTexture;
		}
		else
		{
			m_UserPhoto.mainTexture = null;
		}
	}

	/// <summary>
	/// Only NICKNAME and the three trial states dispatch work; any other state, END included, does
	/// nothing here.
	/// </summary>
	public void UIStateCheck(UI_State p_State)
	{
		switch (p_State)
		{
			case UI_State.NICKNAME:
				NickNameCheck();
				break;
			case UI_State.FREE_FIGHTER:
			case UI_State.FREE_WING:
			case UI_State.FREE_HELPER:
				FreeItemEndCheck(p_State);
				break;
		}
	}

	/// <summary>
	/// Reads the stored tutorial step on every call. It returns the story mode button position for
	/// the game start step and the reward box button position for the box open step; any other step
	/// gets Vector3.zero.
	/// </summary>
	public override Vector3 GetTutorialPos()
	{
		m_Message = (e_message_manager)game_local_data.get_local_data_int("TutorialState");

		if (m_Message.Equals(e_message_manager.e_message_game_tutorial_game_start))
		{
			return m_StoryModeButton.transform.localPosition;
		}
		else if (m_Message.Equals(e_message_manager.e_message_game_tutorial_boxopen))
		{
			return m_PresentBoxButton.transform.localPosition;
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Uses the same step check as GetTutorialPos and returns the click handler for that step's
	/// button, or null when the step concerns neither button.
	/// </summary>
	public override System.Action GetTutorialAction()
	{
		m_Message = (e_message_manager)game_local_data.get_local_data_int("TutorialState");

		if (m_Message.Equals(e_message_manager.e_message_game_tutorial_game_start))
		{
			return OnStoryModeButtonClick;
		}
		else if (m_Message.Equals(e_message_manager.e_message_game_tutorial_boxopen))
		{
			return OnPresentBoxButtonClick;
		}

		return null;
	}

	/// <summary>
	/// Uses the same step check again and returns the matching button's UIWidget local size, or
	/// Vector2.zero otherwise.
	/// </summary>
	public override Vector2 GetTutorialUiSize()
	{
		m_Message = (e_message_manager)game_local_data.get_local_data_int("TutorialState");

		if (m_Message.Equals(e_message_manager.e_message_game_tutorial_game_start))
		{
			return m_StoryModeButton.GetComponent<UIWidget>().localSize;
		}
		else if (m_Message.Equals(e_message_manager.e_message_game_tutorial_boxopen))
		{
			return m_PresentBoxButton.GetComponent<UIWidget>().localSize;
		}

		return Vector2.zero;
	}

	/// <summary>
	/// While data_manager still has reset time left, stops any earlier countdown and starts a fresh
	/// one; with nothing left it just writes 00:00:00.
	/// </summary>
	private void BoxRewardInitRefresh()
	{
		if (DontDestroySingleton<data_manager>.instance.m_BoxRewardInitTimeSpan.TotalSeconds > 0)
		{
			if (m_BoxRewardInitTimeRoutine != null)
			{
				StopCoroutine(m_BoxRewardInitTimeRoutine);
				m_BoxRewardInitTimeRoutine = null;
			}

			m_BoxRewardInitTimeRoutine = BoxDataInitTimer();
			StartCoroutine(m_BoxRewardInitTimeRoutine);
		}
		else
		{
			m_StrBuilder.Remove(0, m_StrBuilder.Length);
			m_StrBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
			m_PresentBoxTimerLabel.text = m_StrBuilder.ToString();
		}
	}

	// 익일 5시 갱신 타이머 
	private IEnumerator BoxDataInitTimer()
	{
		// Redraws every second from data_manager's span without changing it, and stops after
		// drawing a span of zero or less. Only the Hours, Minutes and Seconds components are
		// formatted, each padded to two digits.
		while (true)
		{
			m_StrBuilder.Remove(0, m_StrBuilder.Length);
			m_StrBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}", DontDestroySingleton<data_manager>.instance.m_BoxRewardInitTimeSpan.Hours, DontDestroySingleton<data_manager>.instance.m_BoxRewardInitTimeSpan.Minutes, DontDestroySingleton<data_manager>.instance.m_BoxRewardInitTimeSpan.Seconds);
			m_PresentBoxTimerLabel.text = m_StrBuilder.ToString();

			if (DontDestroySingleton<data_manager>.instance.m_BoxRewardInitTimeSpan.TotalSeconds <= 0)
			{
				break;
			}

			yield return Yielders.Get(1f);
		}
	}

	/// <summary>
	/// Stops all three booster loops first. Then, for index 0 (gold), 1 (score) and 2 (power), it
	/// shows the icon and starts a loop when that booster's span is positive, and hides the icon
	/// otherwise. The icon and label arrays must hold at least three entries in that order.
	/// </summary>
	public void BoosterTimeRefresh()
	{
		if (m_BoosterGoldTimeRoutine != null)
		{
			StopCoroutine(m_BoosterGoldTimeRoutine);
			m_BoosterGoldTimeRoutine = null;
		}

		if (m_BoosterScoreTimeRoutine != null)
		{
			StopCoroutine(m_BoosterScoreTimeRoutine);
			m_BoosterScoreTimeRoutine = null;
		}

		if (m_BoosterPowerTimeRoutine != null)
		{
			StopCoroutine(m_BoosterPowerTimeRoutine);
			m_BoosterPowerTimeRoutine = null;
		}

		// 골드 부스터 타임 체크
		if (DontDestroySingleton<data_manager>.instance.m_BoosterGoldTimeSpan.TotalSeconds > 0)
		{
			m_BoosterItemArr[0].cachedGameObject.SetActive(true);
			m_BoosterGoldTimeRoutine = BoosterGoldTimeTimer();
			StartCoroutine(m_BoosterGoldTimeRoutine);
		}
		else
		{
			m_BoosterItemArr[0].cachedGameObject.SetActive(false);
		}

		// 점수 부스터 타임 체크
		if (DontDestroySingleton<data_manager>.instance.m_BoosterScoreTimeSpan.TotalSeconds > 0)
		{
			m_BoosterItemArr[1].cachedGameObject.SetActive(true);
			m_BoosterScoreTimeRoutine = BoosterScoreTimeTimer();
			StartCoroutine(m_BoosterScoreTimeRoutine);
		}
		else
		{
			m_BoosterItemArr[1].cachedGameObject.SetActive(false);
		}

		// 파워 부스터 타임 체크
		if (DontDestroySingleton<data_manager>.instance.m_BoosterPowerTimeSpan.TotalSeconds > 0)
		{
			m_BoosterItemArr[2].cachedGameObject.SetActive(true);
			m_BoosterPowerTimeRoutine = BoosterPowerTimeTimer();
			StartCoroutine(m_BoosterPowerTimeRoutine);
		}
		else
		{
			m_BoosterItemArr[2].cachedGameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Gold booster countdown into label 0. Days are folded into the hour field, so 1 day 2 h 3 m 4
	/// s reads 26:03:04. The span is only read here and never lowered; once it is zero or less, the
	/// icon is hidden and the loop ends after that final draw.
	/// </summary>
	private IEnumerator BoosterGoldTimeTimer()
	{
		while (true)
		{
			m_StrBuilder.Remove(0, m_StrBuilder.Length);
			m_StrBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}", (DontDestroySingleton<data_manager>.instance.m_BoosterGoldTimeSpan.Hours + (DontDestroySingleton<data_manager>.instance.m_BoosterGoldTimeSpan.Days * 24)), DontDestroySingleton<data_manager>.instance.m_BoosterGoldTimeSpan.Minutes, DontDestroySingleton<data_manager>.instance.m_BoosterGoldTimeSpan.Seconds);
			m_BoosterLabelArr[0].text = m_StrBuilder.ToString();

			if (DontDestroySingleton<data_manager>.instance.m_BoosterGoldTimeSpan.TotalSeconds <= 0)
			{
				m_BoosterItemArr[0].cachedGameObject.SetActive(false);
				break;
			}

			yield return Yielders.Get(1f);
		}
	}

	/// <summary>
	/// Same loop for the score booster, using label and icon index 1.
	/// </summary>
	private IEnumerator BoosterScoreTimeTimer()
	{
		while (true)
		{
			m_StrBuilder.Remove(0, m_StrBuilder.Length);
			m_StrBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}", (DontDestroySingleton<data_manager>.instance.m_BoosterScoreTimeSpan.Hours + (DontDestroySingleton<data_manager>.instance.m_BoosterScoreTimeSpan.Days * 24)), DontDestroySingleton<data_manager>.instance.m_BoosterScoreTimeSpan.Minutes, DontDestroySingleton<data_manager>.instance.m_BoosterScoreTimeSpan.Seconds);
			m_BoosterLabelArr[1].text = m_StrBuilder.ToString();

			if (DontDestroySingleton<data_manager>.instance.m_BoosterScoreTimeSpan.TotalSeconds <= 0)
			{
				m_BoosterItemArr[1].cachedGameObject.SetActive(false);
				break;
			}

			yield return Yielders.Get(1f);
		}
	}

	/// <summary>
	/// Same loop for the power booster, using label and icon index 2.
	/// </summary>
	private IEnumerator BoosterPowerTimeTimer()
	{
		while (true)
		{
			m_StrBuilder.Remove(0, m_StrBuilder.Length);
			m_StrBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}", (DontDestroySingleton<data_manager>.instance.m_BoosterPowerTimeSpan.Hours + (DontDestroySingleton<data_manager>.instance.m_BoosterPowerTimeSpan.Days * 24)), DontDestroySingleton<data_manager>.instance.m_BoosterPowerTimeSpan.Minutes, DontDestroySingleton<data_manager>.instance.m_BoosterPowerTimeSpan.Seconds);
			m_BoosterLabelArr[2].text = m_StrBuilder.ToString();

			if (DontDestroySingleton<data_manager>.instance.m_BoosterPowerTimeSpan.TotalSeconds <= 0)
			{
				m_BoosterItemArr[2].cachedGameObject.SetActive(false);
				break;
			}

			yield return Yielders.Get(1f);
		}
	}

	/// <summary>
	/// l_TmpCount counts how many of the ship and wing trials are absent or used up, and the
	/// machine notice stays visible while fewer than two are. Example: a ship trial with a table
	/// PlayCount of 5 and 3 plays used shows 2 and is not counted. No wing trial shows 0 and counts
	/// once, so the count is 1 and the notice shows.
	/// </summary>
	public void FreeExperienceCheckRefrash()
	{
		int l_TmpCount = 0;
		int l_TmpCount2 = 0;

		// 체험중인 Ship이 Type1으로 되있는곳이존재할때 TableCheck, false일시 활성화
		var l_Ship = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Where(x => x.FreeType == 1).FirstOrDefault();
		if (l_Ship == null)
		{
			m_FreeObjLabelArr[0].text = "0";
			l_TmpCount++;
		}
		else
		{
			// 타입1이 null이 아닐시 쓰이고있는 ShipIndex를 체크
			var l_TableFreeExperienceInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(l_Ship.Index);

			// Remaining plays are the table allowance minus the plays used. Zero or below means
			// the trial is spent, and the label shows that value even when it is negative.
			l_TmpCount2 = l_TableFreeExperienceInfo.PlayCount - l_Ship.PlayCount;

			if (l_TmpCount2 <= 0)
			{
				l_TmpCount++;
			}

			m_FreeObjLabelArr[0].text = l_TmpCount2.ToString();
		}

		var l_Wing = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Where(x => x.FreeType == 1).FirstOrDefault();
		if (l_Wing == null)
		{
			m_FreeObjLabelArr[1].text = "0";
			l_TmpCount++;
		}
		else
		{
			var l_TableFreeExperienceInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(l_Wing.Index);

			l_TmpCount2 = l_TableFreeExperienceInfo.PlayCount - l_Wing.PlayCount;

			if (l_TmpCount2 <= 0)
			{
				l_TmpCount++;
			}

			m_FreeObjLabelArr[1].text = l_TmpCount2.ToString();
		}

		// 무료체험 머신 조건 함수 2개를 체크하여 두개다 무료체험일시엔 비활성화 둘중하나가 null(보유하고있지않음)이거나 활성화중인 아이템이 없거나 무료체험아이템이 끝났을때 활성화
		m_FreeCheckMachineObject.SetActive((l_TmpCount < 2));

		// The helper trial is time based, not play based: its ExpireTime string is parsed and
		// compared with the local clock.
		var l_Helper = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList.Where(x => x.FreeType == 1).FirstOrDefault();
		if (l_Helper == null)
		{
			// 헬퍼를 보유하고있지않음(헬퍼상점 활성화일때만 비활성화)
			m_StrBuilder.Remove(0, m_StrBuilder.Length);
			m_StrBuilder.Append("00:00:00");
			m_FreeObjLabelArr[2].text = m_StrBuilder.ToString();
			m_FreeHelperObject.SetActive(false);
		}
		else
		{
			var l_TableFreeExperienceInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(l_Helper.Index);
			// When parsing fails, TryParse leaves DateTime.MinValue, so the span below is negative
			// and the helper notice stays hidden.
			DateTime.TryParse(l_Helper.ExpireTime, out m_FreeHelperTime);
			m_FreeTimeSpan = m_FreeHelperTime - DateTime.Now;

			if (m_FreeTimeSpan.TotalSeconds <= 0)
			{
				// 무료체험시간 지남
				m_StrBuilder.Remove(0, m_StrBuilder.Length);
				m_StrBuilder.Append("00:00:00");
				m_FreeObjLabelArr[2].text = m_StrBuilder.ToString();
				m_FreeHelperObject.SetActive(false);
			}
			else
			{
				m_FreeHelperObject.SetActive(true);

				// 타이머 함수시작
				ExperienceTimer();
			}
		}
	}

	/// <summary>
	/// Replaces any running helper countdown with a new one that counts down from the current
	/// m_FreeTimeSpan.
	/// </summary>
	public void ExperienceTimer()
	{
		if (null != m_Timer)
		{
			StopCoroutine(m_Timer);
			m_Timer = null;
		}

		m_Timer = _ExperienceTimer();
		StartCoroutine(m_Timer);
	}

	/// <summary>
	/// Unlike the booster loops, this loop lowers its own span by one second after each wait.
	/// Starting from 2 seconds it shows 00:00:02, 00:00:01 and 00:00:00. On that last pass the span
	/// is zero, so the label is reset, the helper notice hides and the loop ends.
	/// </summary>
	private IEnumerator _ExperienceTimer()
	{
		while (true)
		{
			m_StrBuilder.Remove(0, m_StrBuilder.Length);
			m_StrBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}", (m_FreeTimeSpan.Hours + (m_FreeTimeSpan.Days * 24)), m_FreeTimeSpan.Minutes, m_FreeTimeSpan.Seconds);
			m_FreeObjLabelArr[2].text = m_StrBuilder.ToString();

			// 만료일일때
			if (m_FreeTimeSpan.TotalSeconds <= 0)
			{
				// Clamped to zero so the final label never carries negative components.
				m_FreeTimeSpan = TimeSpan.Zero;
				m_StrBuilder.Remove(0, m_StrBuilder.Length);
				m_StrBuilder.AppendFormat("{0:D2}:{1:D2}:{2:D2}", m_FreeTimeSpan.Hours, m_FreeTimeSpan.Minutes, m_FreeTimeSpan.Seconds);
				m_FreeObjLabelArr[2].text = m_StrBuilder.ToString();
				m_FreeHelperObject.SetActive(false);
				break;
			}

			yield return Yielders.Get(1f);

			m_FreeTimeSpan -= TimeSpan.FromSeconds(1);
		}
	}

	// Notice new Badge refrash
	public void NoticeBadgeRefresh()
	{
		// A positive stored GameNoticeKey shows the badge and restarts its tween from the
		// beginning. Zero or less disables the tween and hides the badge.
		if (game_local_data.get_local_data_int("GameNoticeKey") > 0)
		{
			m_NoticeBadgeObject.SetActive(true);
			m_NoticeBadgeTweener.enabled = true;
			m_NoticeBadgeTweener.ResetToBeginning();
			m_NoticeBadgeTweener.PlayForward();
		}
		else
		{
			m_NoticeBadgeTweener.enabled = false;
			m_NoticeBadgeObject.SetActive(false);
		}
	}

	// Help new Badge refrash
	public void HelpBadgeRefresh()
	{
		// Same rule for the help badge, keyed by GameHelpKey.
		if (game_local_data.get_local_data_int("GameHelpKey") > 0)
		{
			m_HelpBadgeObject.SetActive(true);
			m_HelpBadgeTweener.enabled = true;
			m_HelpBadgeTweener.ResetToBeginning();
			m_HelpBadgeTweener.PlayForward();
		}
		else
		{
			m_HelpBadgeTweener.enabled = false;
			m_HelpBadgeObject.SetActive(false);
		}
	}

	/// <summary>
	/// When logged in to FaceBookManager, fetches the friend list. If the expiration check returns
	/// false, the access token is refreshed first, with GetFriendList as its callback.
	/// MessageHandler_enum fills the popup when the friends-list message arrives. Without a login,
	/// the friend popup opens with no packet.
	/// </summary>
	private void OnUserPhotoButtonClick()
	{
		if (DontDestroySingleton<FaceBookManager>.instance.IsFBLogin())
		{
			if (!DontDestroySingleton<FaceBookManager>.instance.IsAccessTokenExpirationTimeCheck())
			{
				DontDestroySingleton<FaceBookManager>.instance.RefreshAccessToken(DontDestroySingleton<FaceBookManager>.instance.GetFriendList);
			}
			else
			{
				DontDestroySingleton<FaceBookManager>.instance.GetFriendList();
			}
		}
		else
		{
			NormalSingleton<UIPopupFriend>.instance.SetUIPopupFriend();
		}
	}

	private void OnSettingButtonClick()
	{
		NormalSingleton<UIPopupSetting>.instance.OpenSettingPopup();
	}

	/// <summary>
	/// Runs only when DeckDataSetting succeeds, and the deck index is stored before the start
	/// message. The start steps appear twice: they run at once when FreeExperienceCheckAction
	/// returns true, and they are also handed to that method as a lambda, which it may run.
	/// </summary>
	private void OnBossModeButtonClick()
	{
		if (DontDestroySingleton<data_manager>.instance.DeckDataSetting())
		{
			DontDestroySingleton<data_manager>.instance.m_LobbyPageType = LobbyPageType.Lobby_Page;
			DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_DeckIndex = (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType;

			if (DontDestroySingleton<data_manager>.instance.FreeExperienceCheckAction(() => {
				DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType = IngameType.BossMode;
				DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_startmode, new mm_axf_PlayMode(1102, (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType, 0));
			}))
			{
				DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType = IngameType.BossMode;
				DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_startmode, new mm_axf_PlayMode(1102, (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType, 0));
			}
		}
	}

	/// <summary>
	/// Same flow as boss mode, but it sets StoryMode and passes 1101 instead of 1102 as the first
	/// play mode argument.
	/// </summary>
	private void OnStoryModeButtonClick()
	{
		if (DontDestroySingleton<data_manager>.instance.DeckDataSetting())
		{
			DontDestroySingleton<data_manager>.instance.m_LobbyPageType = LobbyPageType.Lobby_Page;
			DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_DeckIndex = (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType;

			if (DontDestroySingleton<data_manager>.instance.FreeExperienceCheckAction(() => {
				DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType = IngameType.StoryMode;
				DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_startmode, new mm_axf_PlayMode(1101, (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType, 0));
			}))
			{
				DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType = IngameType.StoryMode;
				DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_startmode, new mm_axf_PlayMode(1101, (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType, 0));
			}
		}
	}

	/// <summary>
	/// Disables the button so repeated taps send no second request; BoxCheck enables it again once
	/// enough boxes are held. The closed sprite name is stored in data_manager before the reward
	/// message goes out.
	/// </summary>
	private void OnPresentBoxButtonClick()
	{
		m_PresentBoxButton.enabled = false;
		DontDestroySingleton<data_manager>.instance.m_RewardBoxNameStr = m_PresentBoxCloseSprite.spriteName;
		DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_itembox_reward);
	}


	// 도움말 버튼 선택시
	public void OnHelpButtonClick()
	{
		// Clearing GameHelpKey to 0 keeps the badge hidden on later HelpBadgeRefresh calls; the
		// help popup opens either way.
		if (game_local_data.get_local_data_int("GameHelpKey") > 0)
		{
			game_local_data.set_local_data_int("GameHelpKey", 0);
			m_HelpBadgeObject.SetActive(false);
			m_HelpBadgeTweener.enabled = false;
		}

		NormalSingleton<UIPopupHelp>.instance.SetPopupHelp();
	}

	// 알림 버튼 선택시
	public void OnNoticeButtonClick()
	{
		// Clears the notice key as OnHelpButtonClick does for help. It then builds the notice
		// address with the ISO code of the stored language after a slash and opens it in the
		// notice popup.
		if (game_local_data.get_local_data_int("GameNoticeKey") > 0)
		{
			game_local_data.set_local_data_int("GameNoticeKey", 0);
			m_NoticeBadgeObject.SetActive(false);
			m_NoticeBadgeTweener.enabled = false;
		}

		m_StrBuilder.Remove(0, m_StrBuilder.Length);
		m_StrBuilder.Append("http://notice.example/notice/list_view/game/1");
		// 언어 코드
		m_StrBuilder.Append("/");
		m_StrBuilder.Append(GallgUtility.GetStringToISOCode(game_local_data.get_local_data_string(GameLocalDataKeyType.Language.ToString())));
		NormalSingleton<UIPopupNotice>.instance.SetPopupNotice(m_StrBuilder.ToString());
	}

	#region 메시지 핸들러

	/// <summary>
	/// 메시지 리시버를 등록한다.
	/// </summary>    
	private void init_message_manager()
	{
		// Only the friends-list-complete message is received, and it is routed to
		// MessageHandler_enum.
		DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum,
			e_message_manager.e_message_game_facebook_friendslist_complete
		);
	}

	/// <summary>
	/// 메시지 리시버를 해지한다.
	/// </summary>
	private void release_message_manager()
	{
		// Receivers are removed only while NormalSingleton<MessageManager>.isAlive is true.
		if (NormalSingleton<MessageManager>.isAlive)
		{
			DontDestroySingleton<MessageManager>.instance.RemoveAllReceiver(MessageHandler_enum);
		}
	}

	/// <summary>
	/// 메시지 핸들러
	/// </summary>
	/// <param name="message">핸들러 타입</param>
	/// <param name="obj">전달 인자</param>
	private void MessageHandler_enum(e_message_manager message, object obj)
	{
		switch (message)
		{
			case e_message_manager.e_message_game_facebook_friendslist_complete:
				{
					// The payload is cast straight to FaceBookFriendsListPacket, so a non-null
					// object of another type would throw InvalidCastException.
					NormalSingleton<UIPopupFriend>.instance.SetUIPopupFriend((FaceBookFriendsListPacket)obj);
				}
				break;
		}
	}

	#endregion

	/// <summary>
	/// A non-member or an empty nickname opens the name popup, whose confirm sends the typed text
	/// as a nickname request; the state chain does not advance from here in that case. Otherwise,
	/// ExperienceFree of 0 sends the trial grant message, or else the trial labels are refreshed,
	/// and the state moves to FREE_FIGHTER.
	/// </summary>
	private void NickNameCheck()
	{
		LoginData l_Data = DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data;

		// 비회원이거나 닉네임이 비어있을때
		if (l_Data.IsMember == 0 || string.IsNullOrEmpty(l_Data.NickName))
		{

			NormalSingleton<UIPopupSingleInputField>.instance.SetPopupUserName(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Title_UserName"),
				DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Title_UserName"), () =>
				{
					DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_nicname, NormalSingleton<UIPopupSingleInputField>.instance.m_InputLabel.text);
				});
			NormalSingleton<UIPopupSingleInputField>.instance.OpenPopup(true);
		}
		// 닉네임이 비어있지않을시 체크
		else if (!string.IsNullOrEmpty(l_Data.NickName))
		{
			// 무료체험을 받은 적이 없으면 무료체험 지급
			if (DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.ExperienceFree == 0)
			{
				DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_event_experience_send);
			}
			else
			{
				FreeExperienceCheckRefrash();
			}
			UIState = UI_State.FREE_FIGHTER;
		}
	}

	// 무료 체험 조건 체크
	private void FreeItemEndCheck(UI_State p_State)
	{
		// Each trial step either shows its end notice once or moves straight on. With its flag at
		// 0, the popup shows the PrefabName from FreeExperienceInfo slot 0, 1 or 2, and the
		// confirm callback sets the flag to 1, sends the confirm message and advances through the
		// singleton. With the flag set, the next state is assigned at once, so a fully seen chain
		// runs from FREE_FIGHTER to END in one call.
		switch (p_State)
		{
			case UI_State.FREE_FIGHTER:
				if (DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserExperienceFreeInfo.Ship == 0)
				{
					// FreeTimer테이블 체크
					var l_TableShip = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>();
					var l_TableShipInfo = l_TableShip.get_object<table_Ship_Info>(DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.FreeExperienceInfo[0].Index);

					NormalSingleton<UIPopupMoneyInfo>.instance.SetPopupMoneyInfo(l_TableShipInfo.PrefabName, DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Event_ExperienceEnd"), () =>
					{
						// Ship 체험 만료 패킷			
						DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserExperienceFreeInfo.Ship = 1;
						DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_event_experience_confirm);
						NormalSingleton<UIBattle>.instance.UIState = UI_State.FREE_WING;
					});
				}
				else
				{
					UIState = UI_State.FREE_WING;
				}

				break;
			case UI_State.FREE_WING:
				if (DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserExperienceFreeInfo.Wing == 0)
				{
					var l_TableWing = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>();
					var l_TableWingInfo = l_TableWing.get_object<table_Wing_Info>(DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.FreeExperienceInfo[1].Index);

					NormalSingleton<UIPopupMoneyInfo>.instance.SetPopupMoneyInfo(l_TableWingInfo.PrefabName, DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Event_ExperienceEnd"), () =>
					{
						// Wing 체험 만료 패킷
						DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserExperienceFreeInfo.Wing = 1;
						DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_event_experience_confirm);
						NormalSingleton<UIBattle>.instance.UIState = UI_State.FREE_HELPER;
					});
				}
				else
				{
					UIState = UI_State.FREE_HELPER;
				}

				break;
			case UI_State.FREE_HELPER:
				if (DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserExperienceFreeInfo.Helper == 0)
				{
					var l_TableHelper = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>();
					var l_TableHelperInfo = l_TableHelper.get_object<table_Helper_Info>(DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.FreeExperienceInfo[2].Index);

					NormalSingleton<UIPopupMoneyInfo>.instance.SetPopupMoneyInfo(l_TableHelperInfo.PrefabName, DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Event_ExperienceEnd"), () =>
					{
						// Helper 체험 만료 패킷
						DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserExperienceFreeInfo.Helper = 1;
						DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_event_experience_confirm);
						NormalSingleton<UIBattle>.instance.UIState = UI_State.END;
					});
				}
				else
				{
					UIState = UI_State.END;
				}

				break;
		}
	}

	/// <summary>
	/// The open count selects the table row for the next box: BoxNum is how many boxes that open
	/// needs, and PresentBox is the sprite base name. The closed sprite gets the base name, and
	/// because the same builder is then appended to, the button's normal sprite gets the base name
	/// plus _On, so base X yields X and X_On.
	/// </summary>
	public void BoxCheck()
	{
		m_BoxCount = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.BoxCount;
		m_BoxOpenCount = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.BoxOpenCount;

		// 테이블 체크
		m_RewardBoxInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_RewardBox_Battle>().GetClassListValue(m_BoxOpenCount);

		// 텍스트
		m_CurrentHaveBoxCountLabel.text = m_BoxCount.ToString();
		m_OpenBoxCountLabel.text = m_RewardBoxInfo.BoxNum.ToString();

		// 스프라이트
		m_StrBuilder.Remove(0, m_StrBuilder.Length);
		m_StrBuilder.Append(m_RewardBoxInfo.PresentBox);
		m_PresentBoxCloseSprite.spriteName = m_StrBuilder.ToString();
		m_PresentBoxButton.normalSprite = m_StrBuilder.Append("_On").ToString();

		// With enough boxes, shows the openable box, picks the effect colour and scale ranges by
		// box type and plays the opening effect.
		if (m_BoxCount >= m_RewardBoxInfo.BoxNum)
		{
			m_PresentBoxObjectArr[0].SetActive(true);
			m_PresentBoxObjectArr[1].SetActive(false);

			if (string.Equals(m_PresentBoxCloseSprite.spriteName, GallgDefine.m_PresentBoxTypeArr[0]))
			{
				// 보급형 박스
				m_BoxEffectColor = new Color(222, 222, 255, 50) / 255;
				m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one * 0.8f;
				m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one;
				m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 0.8f;
				m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.2f;
			}
			else if (string.Equals(m_PresentBoxCloseSprite.spriteName, GallgDefine.m_PresentBoxTypeArr[1]))
			{
				// 초급형 박스
				m_BoxEffectColor = new Color(255, 255, 100, 50) / 255;
				m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one * 0.9f;
				m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one * 1.1f;
				m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 0.9f;
				m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.3f;
			}
			else
			{
				// 중급형 박스
				m_BoxEffectColor = new Color(255, 150, 100, 50) / 255;
				// Any sprite name that matches neither of the first two types falls into this
				// branch.
				m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one;
				m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one * 1.2f;
				m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 1.1f;
				m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.4f;
			}

			// The scale and alpha tween arrays are indexed by the same i, so each must be at least
			// as long as the effect sprite array.
			for (int i = 0; i < m_PresentBoxOpenEffectArr.Length; i++)
			{
				// 선물박스 오픈 이펙트 컬러 교체
				m_PresentBoxOpenEffectArr[i].color = m_BoxEffectColor;

				// 선물박스 오픈 이펙트 트윈스케일 리셋
				m_PresentBoxOpenEffectTweenArr[i].ResetToBeginning();
				m_PresentBoxOpenEffectTweenArr[i].PlayForward();

				// 선물박스 오픈 이펙트 트위알파 리셋
				m_PresentBoxOpenEffectTweenAlphaArr[i].ResetToBeginning();
				m_PresentBoxOpenEffectTweenAlphaArr[i].PlayForward();
			}

			// 선물상자 버튼 활성화
			if (!m_PresentBoxButton.enabled)
			{
				m_PresentBoxButton.enabled = true;
			}
		}
		else
		{
			m_PresentBoxObjectArr[0].SetActive(false);
			m_PresentBoxObjectArr[1].SetActive(true);
			// 프로그래스 리셋
			m_Prograss = (float)m_BoxCount / m_RewardBoxInfo.BoxNum;
			m_Percent = Mathf.FloorToInt(m_Prograss * 100f);

			// 프로그레스 바 적용
			m_PresentBoxGaugeSprite.fillAmount = m_Prograss;
			// 프로그레스 바 텍스트 표시
			m_PresentBoxPercentLabel.text = string.Format("{0}%", m_Percent);
		}
	}

	#region 구글 전용
	// 구글 업적
	public void GoogleAchievementButtonClick()
	{
		DontDestroySingleton<GooglePlayManager>.instance.ShowAchievements();
	}
	// 구글 점수판
	public void GoogleLeaderBoardButtonClick()
	{
		DontDestroySingleton<GooglePlayManager>.instance.ShowLeaderBoard();
	}
	#endregion

	// 플래닛 모드 선택시
	public void OnPlanetModeButtonClick()
	{
		// Opens the planet screen, forces the main menu to the Battle type, then hides both the
		// main menu and this screen's root object.
		NormalSingleton<UIPlanet>.instance.SetPlanet();
		NormalSingleton<UIMainMenu>.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Battle);
		NormalSingleton<UIMainMenu>.instance.m_GO.SetActive(false);
		m_GO.SetActive(false);
	}

	// 오픈 유투브 채널
	public void OnYoutubeButtonClick()
	{
		// Hands the channel address to Application.OpenURL, which opens it outside the game.
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}

	/// <summary>
	/// Restarts the countdowns whenever the app regains focus, so they redraw from data_manager's
	/// current spans.
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			BoxRewardInitRefresh();
			BoosterTimeRefresh();
		}
	}

	/// <summary>
	/// UI 오브젝트 초기화
	/// </summary>
	public void DestroyVauleObject()
	{
		// Drops references to the box, button and label objects; the booster, badge and free trial
		// references are left as they are.
		m_UserPhoto = null;
		m_UserNameLabel = null;

		m_PresentBoxPercentLabel = null;

		m_UserPhotoButton = null;
		m_SettingButton = null;
		m_BossModeButton = null;
		m_StoryModeButton = null;
		m_PresentBoxButton = null;

		m_PresentBoxTimerLabel = null;
		m_CurrentHaveBoxCountLabel = null;
		m_OpenBoxCountLabel = null;

		m_PresentBoxObjectArr = null;

		m_PresentBoxCloseSprite = null;
		m_PresentBoxGaugeSprite = null;
		m_PresentBoxOpenEffectArr = null;

		m_PresentBoxOpenEffectTweenArr = null;

		m_PresentBoxOpenEffectTweenAlphaArr = null;
	}

	public void HallofFameScrollRefrash()
	{
		// This overload only calls ResetValue on the scroll view and loads no new data.
		m_HalloOfFameScrollView.ResetValue();
	}

	public void HallofFameScrollRefrash(HonorRankListPacket p_Packet)
	{
		// Stored first, because HallofFameChangeListDelegate reads entries from this field for
		// every row the scroll view builds.
		m_HonorRankListPacket = p_Packet;

		for (int i = 0; i < m_HonorRankListPacket.data.List.Length; i++)
		{
			// Matches only the first entry that belongs to this user and has a Cancel of zero or
			// less, records its index and opens the message popup. Confirm sends
			// HonorRequestPacket with 0 and the typed text; the other callback sends 1 with an
			// empty string. With no match, m_MyHonorDataIndex keeps its earlier value and no popup
			// opens.
			if (m_HonorRankListPacket.data.List[i].UserSN == DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN && m_HonorRankListPacket.data.List[i].Cancel <= 0)
			{
				m_MyHonorDataIndex = i;

				NormalSingleton<UIPopupHallofFameInputField>.instance.SetPopupUserName(DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.MessagePrice, () =>
				{
					DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_honorranksend, new HonorRequestPacket(0, NormalSingleton<UIPopupHallofFameInputField>.instance.m_InputLabel.text));
				}, () =>
				{
					DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_honorranksend, new HonorRequestPacket(1, string.Empty));
				});
				NormalSingleton<UIPopupHallofFameInputField>.instance.OpenPopup(true);
				break;
			}
		}

		// Sizes the scroll view to the list length and binds each row through
		// HallofFameChangeListDelegate.
		m_HalloOfFameScrollView.Init(m_HonorRankListPacket.data.List.Length, HallofFameChangeListDelegate, true);
	}

	public void HallofFameChangeListDelegate(UIListItem item, int i)
	{
		// i indexes the stored packet's list, so it must stay below the length passed to Init.
		HallofFameItem l_Item = item.Target.GetComponent<HallofFameItem>();
		l_Item.SetHallofFameItem(m_HonorRankListPacket.data.List[i]);
	}

	/// <summary>
	/// 부스터 아이템 초기화(활성화 상태 초기화)
	/// </summary>
	public void BoosterItemInit()
	{
		// Hides every booster icon, whether or not its booster still has time left.
		for (int i = 0; i < m_BoosterItemArr.Length; i++)
		{
			m_BoosterItemArr[i].cachedGameObject.SetActive(false);
		}
	}

	// 부스터 버튼 클릭시 상점 이동
	public void OnBoosterItemButtonClick()
	{
		NormalSingleton<UIPopupPlanetShop>.instance.SetUIPlanetShop(false);
	}
}
