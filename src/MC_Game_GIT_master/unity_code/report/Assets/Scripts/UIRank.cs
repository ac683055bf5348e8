/*
 * Drives the ranking screen with two modes, story and boss, and three periods, daily, weekly and
 * monthly. RankLoad sends a rank-load message carrying a mode id; when the rank message comes
 * back, MessageHandler_enum calls SetData, which marks data as loaded and fills the my-rank row,
 * the reward box and the mode's scroll list from data_manager's ranking array indexed by mode. A
 * mode toggle triggers a new load, while a period toggle only re-renders data already held, and
 * period toggles are ignored until the first load arrives. The reward box button sends a reward
 * request for the current mode and period, and the share button posts a photo, logging in to
 * Facebook first if needed.
 */
using UnityEngine;
using System.Text;

public class UIRank : UiBaseObject<UIRank>
{
	public enum RankModeType
	{
		StoryMode,
		BossMode,
	}
	RankModeType m_RankModeType; 
	/// <summary>
	/// The setter keeps m_IngameModeType in step with the mode; elsewhere the mode is used as an
	/// int, with 0 meaning story and 1 boss.
	/// </summary>
	public RankModeType _RankModeType { 
		get { 
			return m_RankModeType; 
		} 
		set {
			m_RankModeType = value;
			switch(m_RankModeType) {
				case RankModeType.StoryMode : 
					m_IngameModeType = IngameType.StoryMode;
					break;
				case RankModeType.BossMode : 
					m_IngameModeType = IngameType.BossMode;
					break;
			}
		}
	}

	/// <summary>
	/// Mode value sent with reward requests; only ever set through _RankModeType.
	/// </summary>
	IngameType m_IngameModeType;
	
	public enum RankSubType
	{
		Daily,
		Weekly,
		Monthly,
	}
	public enum RankDateType { Daily, Weekly, Monthly }
	RankType m_RankType;

	/// <summary>
	/// Each mode remembers its own period, so switching mode shows the period last picked there.
	/// </summary>
	RankSubType m_RankStorySubType;
	RankSubType m_RankBossSubType;
	public RankSubType _RankStorySubType { 
		get { 
			return m_RankStorySubType; 
		} 
		set {
			m_RankStorySubType = value;
		}
	}
	public RankSubType _RankBossSubType { 
		get { 
			return m_RankBossSubType; 
		} 
		set {
			m_RankBossSubType = value;
		}
	}
	/// <summary>
	/// Toggle order must match enum order, because the toggle handlers turn the array index
	/// straight into RankModeType or RankSubType.
	/// </summary>
	public UIToggle[] m_ModeToggleArr;
	public UIToggle[] m_StoryModeRankToggleArr;
	public UIToggle[] m_BossModeRankToggleArr;
	public UIRankScroll m_StoryModeRankScroll;
	public UIRankScroll m_BossModeRankScroll;

	public UILabel m_MyRankLabel;
	public UILabel m_MyScoreLabel;
	public UILabel m_MyNameLabel;
	public UISprite m_MyBestSprite;
	public UISprite m_MyRankerSprite;
	public UISprite[] m_MyBadgeSpriteArr;

	public GameObject m_MyRankObject;
	public GameObject m_RewardObject;
	public UILabel m_RewardRankLabel;
	public UILabel m_RewardScoreLabel;
	public UILabel m_RewardNameLabel;
	public GameObject[] m_ModeBadgeObjectArr;

	/// <summary>
	/// The two tween arrays are indexed in step with this array and need at least two entries each,
	/// since SetBoxSprite sets entries 0 and 1.
	/// </summary>
	public UISprite[] m_PresentBoxOpenEffectArr;
	public TweenScale[] m_PresentBoxOpenEffectTweenArr;
	public TweenAlpha[] m_PresentBoxOpenEffectTweenAlphaArr;
	Color m_BoxEffectColor = Color.white;
	public UIButton m_RewardBoxButton;

	/// <summary>
	/// Filled by SetMyRank from the current mode and period.
	/// </summary>
	RankData m_MyRank;
	RankData m_RewardRank;
	int m_MyBestuser;
	int[] m_MyBadgeListArr;
	int m_TempRankMode;

	StringBuilder m_StrBuilder = new StringBuilder();

	/// <summary>
	/// Becomes true on the first rank message and stays true; period toggles do nothing before
	/// that.
	/// </summary>
	[HideInInspector]
	public bool m_LoadData = false;

	protected override void __Awake()
	{
		base.__Awake();
		Init();
	}
	
	protected override void __Destroy()
	{
		base.__Destroy();
		release_message_manager();
	}

	/// <summary>
	/// Mode is set through the property so the ingame type is set too; the story period keeps its
	/// field default, Daily.
	/// </summary>
	public override void Init()
	{
		base.Init();
		_RankModeType = RankModeType.StoryMode;
		m_RankBossSubType = RankSubType.Daily;
		// One slot per period, read by RankDateBadgeObjectActive.
		m_DateBadgeStoryMode = new int[3];
		m_DateBadgeBossMode = new int[3];
		init_message_manager();
	}
	
	public override void Reflash()
	{
		base.Reflash();
		// Selects the current mode's toggle and runs the second delegate in its onChange list
		// directly, so that toggle must have at least two delegates.
		m_ModeToggleArr[(int)m_RankModeType].value = true;
		m_ModeToggleArr[(int)m_RankModeType].onChange[1].Execute();
		// Requests fresh data; the screen updates when the rank message arrives, not here.
		RankLoad(2);
		SetRewardSpriteColorReFrash();
	}

	void init_message_manager()
	{
		// Registers for the rank message; release_message_manager removes it on destroy.
		CYNOVIA.Common.Utils.DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.AddReceiver(MessageHandler_enum, CYNOVIA.Common.Utils.e_message_manager.e_message_inside_game_rank);
	}
	
	void release_message_manager()
	{
		// Removal is skipped when MessageManager.isAlive is false.
		if(CYNOVIA.Common.Utils.MessageManager.isAlive) {
			CYNOVIA.Common.Utils.DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.RemoveAllReceiver(MessageHandler_enum);
		}
	}

	void MessageHandler_enum(CYNOVIA.Common.Utils.e_message_manager message, object obj)
	{
		switch(message) {
			case CYNOVIA.Common.Utils.e_message_manager.e_message_inside_game_rank:
				SetData();
				break;
		}
	}

	void SetData()
	{
		m_LoadData = true;
		// Uses the story period for mode 0 and the boss period otherwise.
		SetRankingData((int)m_RankModeType == 0 ? m_RankStorySubType : m_RankBossSubType);
	}

	/// <summary>
	/// Reads whatever data_manager holds now; it does not request new data.
	/// </summary>
	void SetRankingData(RankSubType p_Type)
	{
		SetMyRank(p_Type);
		if((int)m_RankModeType == 0) {
			m_StoryModeRankScroll.SetRank(p_Type, (int)m_RankModeType, m_MyRank);
		} else {
			m_BossModeRankScroll.SetRank(p_Type, (int)m_RankModeType, m_MyRank);
		}
	}

	void SetMyRank(RankSubType p_Type)
	{
		// Mode index selects the entry in m_RankingListDataArr: 0 story, 1 boss.
		m_TempRankMode = (int)m_RankModeType;
		switch(p_Type) {
			case RankSubType.Daily:
				m_MyRank = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[m_TempRankMode].data.MyRank.Day;
				m_RewardRank = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[m_TempRankMode].data.RewardRank.Day;
				break;
			case RankSubType.Weekly:
				m_MyRank = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[m_TempRankMode].data.MyRank.Week;
				m_RewardRank = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[m_TempRankMode].data.RewardRank.Week;
				break;
			case RankSubType.Monthly:
				m_MyRank = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[m_TempRankMode].data.MyRank.Month;
				m_RewardRank = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[m_TempRankMode].data.RewardRank.Month;
				break;
		}
		// Badge list and best-user flag come from MyRank whatever the period.
		m_MyBadgeListArr = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[m_TempRankMode].data.MyRank.MyBadgeList;
		m_MyBestuser = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[m_TempRankMode].data.MyRank.MyBestUser;

		// Reward labels are filled even when the reward object ends up hidden.
		m_RewardRankLabel.text = m_RewardRank.Rank.ToString();
		m_RewardNameLabel.text = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.NickName;
		m_RewardScoreLabel.text = m_RewardRank.Score.ToString();

		// A score above zero is treated as being ranked; otherwise the whole my-rank row is
		// hidden.
		if(m_MyRank.Score > 0) {
			m_MyRankObject.SetActive(true);
			m_MyRankLabel.text = m_MyRank.Rank.ToString();
			m_MyNameLabel.text = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.NickName;
			m_MyScoreLabel.text = m_MyRank.Score.ToString();
			// Ranks 1 to 5 get a ranker badge; rank 3 gives the sprite name "Ui_Badge_Rank03".
			if(m_MyRank.Rank <= 5) {
				m_MyRankerSprite.cachedGameObject.SetActive(true);
				SetRankSpirte(m_MyRank.Rank);
			} else {
				m_MyRankerSprite.cachedGameObject.SetActive(false);
			}
			SetBestSprite();
			SetBadgeSprite();
		} else {
			m_MyRankObject.SetActive(false);
		}
		
		// The button is re-enabled here because a reward click disables it; IsReward values above
		// 2 leave m_RewardObject as it was.
		if(m_RewardRank.IsReward <= 0) {																										//보상받을 수 있을때
			m_RewardObject.SetActive(true);
			SetBoxSprite(p_Type);
			if(m_RewardBoxButton.enabled == false)
				m_RewardBoxButton.enabled = true;
		} else if(m_RewardRank.IsReward == 1 || m_RewardRank.IsReward == 2) {																	//보상 다 받았을때
			m_RewardObject.SetActive(false);
		}
	}

	void SetRankSpirte(int p_Rank)
	{
		// Clears the shared builder before reuse.
		m_StrBuilder.Remove(0, m_StrBuilder.Length);
		// D2 zero-pads the rank to two digits.
		m_MyRankerSprite.spriteName = m_StrBuilder.AppendFormat("Ui_Badge_Rank{0:D2}", p_Rank).ToString();
	}

	void SetBestSprite()
	{
		m_MyBestSprite.cachedGameObject.SetActive(m_MyBestuser > 0);
	}

	void SetBadgeSprite()
	{
		for(int i = 0; i < m_MyBadgeSpriteArr.Length; i++) {
			// Same as i < length: with 2 badges and 3 slots, slots 0 and 1 show badge icons looked
			// up by badge id in the badge table, and slot 2 is hidden.
			if(i <= m_MyBadgeListArr.Length - 1) {
				m_MyBadgeSpriteArr[i].cachedGameObject.SetActive(true);
				m_MyBadgeSpriteArr[i].spriteName = CYNOVIA.Common.Utils.DontDestroySingleton<TableLoadManager>.instance.get_table<table_Badge>().get_object<table_Badge_Info>(m_MyBadgeListArr[i]).IconImage;
			} else {
				m_MyBadgeSpriteArr[i].cachedGameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The mode picks which of the two ids goes into the ranking message; p_Refresh is passed
	/// through unchanged.
	/// </summary>
	public void RankLoad(int p_Refresh = 0)
	{
		if((int)m_RankModeType == 0) {
			CYNOVIA.Common.Utils.DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.SendMsg(CYNOVIA.Common.Utils.e_message_manager.e_message_inside_game_rankload, new CYNOVIA.Common.Utils.mm_axf_Ranking(1101, p_Refresh));
		} else {
			CYNOVIA.Common.Utils.DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.SendMsg(CYNOVIA.Common.Utils.e_message_manager.e_message_inside_game_rankload, new CYNOVIA.Common.Utils.mm_axf_Ranking(1102, p_Refresh));
		}
	}

	/// <summary>
	/// Per-period flags; a value above zero shows that period's badge in RankDateBadgeObjectActive.
	/// </summary>
	[HideInInspector]
	public int[] m_DateBadgeStoryMode = new int[3];
	[HideInInspector]
	public int[] m_DateBadgeBossMode = new int[3];
	public GameObject[] m_DateStoryModeBadgeObjectArr;
	public GameObject[] m_DateBossModeBadgeObjectArr;

	/// <summary>
	/// Builds the reward box sprite name and sets the open-effect colour and scale ranges for the
	/// period; monthly has the widest scale range.
	/// </summary>
	void SetBoxSprite(RankSubType p_Type)
	{
		m_StrBuilder.Remove(0, m_StrBuilder.Length);
		switch(p_Type) {
			case RankSubType.Daily:
				m_StrBuilder.Append(GallgDefine.m_PresentBoxTypeArr[0]);
				// Channels are given on a 0-255 scale and divided down, so 222 becomes about 0.87
				// and the alpha 50 about 0.2.
				m_BoxEffectColor = new Color(222f, 222f, 255f, 50f) / 255f;
				m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one * 0.8f;
				m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one;
				m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 0.8f;
				m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.2f;
				break;
			case RankSubType.Weekly:
				m_StrBuilder.Append(GallgDefine.m_PresentBoxTypeArr[1]);
				m_BoxEffectColor = new Color(255f, 255f, 100f, 50f) / 255f;
				m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one * 0.9f;
				m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one * 1.1f;
				m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 0.9f;
				m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.3f;
				break;
			case RankSubType.Monthly:
				m_StrBuilder.Append(GallgDefine.m_PresentBoxTypeArr[2]);
				m_BoxEffectColor = new Color(255f, 150f, 100f, 50f) / 255f;
				m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one;
				m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one * 1.2f;
				m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 1.1f;
				m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.4f;
				break;
		}
		// The base name, without the "_On" suffix, is kept for OnRankRewardBoxButtonClick.
		m_RewardBoxName = m_StrBuilder.ToString();

		// Loops over the effect sprites, so the two tween arrays need at least as many entries;
		// each effect restarts from the beginning on every refresh.
		for(int i = 0; i < m_PresentBoxOpenEffectArr.Length; i++) {
			m_PresentBoxOpenEffectArr[i].color = m_BoxEffectColor;
			m_PresentBoxOpenEffectTweenArr[i].ResetToBeginning();
			m_PresentBoxOpenEffectTweenArr[i].PlayForward();
			m_PresentBoxOpenEffectTweenAlphaArr[i].ResetToBeginning();
			m_PresentBoxOpenEffectTweenAlphaArr[i].PlayForward();
		}
		m_StrBuilder.Append("_On");
		// The button's normal sprite is the base name plus "_On".
		m_RewardBoxButton.normalSprite = m_StrBuilder.ToString();
	}	

	public void RankModeBadgeObjectActive(RankModeType p_Type, bool p_Active)
	{
		// Badge objects are indexed by mode value.
		m_ModeBadgeObjectArr[(int)p_Type].SetActive(p_Active);
	}

	public void RankDateBadgeObjectActive()
	{
		// Loop bounds come from the object arrays, so they can hold at most the three entries in
		// the flag arrays.
		for(int i = 0; i < m_DateStoryModeBadgeObjectArr.Length; i++) {
			m_DateStoryModeBadgeObjectArr[i].SetActive(m_DateBadgeStoryMode[i] > 0);
		}
		for(int i = 0; i < m_DateBossModeBadgeObjectArr.Length; i++) {
			m_DateBossModeBadgeObjectArr[i].SetActive(m_DateBadgeBossMode[i] > 0);
		}
	}

	public void OnChangeModeToggle()
	{
		// UIToggle.current is the toggle whose change is being handled.
		UIToggle l_CurrentToggle = UIToggle.current;
		
		// Deselection events are ignored, so only the newly selected toggle acts.
		if(l_CurrentToggle.value == false)
			return;

		for(int i = 0; i < m_ModeToggleArr.Length; i++) {
			if(m_ModeToggleArr[i] == l_CurrentToggle) {
				_RankModeType = (RankModeType)i;
			}
		}

		// A mode change always reloads from the server; the handler then renders the new data.
		RankLoad(2);
	}

	public void OnChangeStoryModeRankToggle()
	{
		UIToggle l_CurrentToggle = UIToggle.current;
		
		if(l_CurrentToggle.value == false)
			return;
		// Period data comes from the last load, so nothing is drawn until one has arrived.
		if(m_LoadData == false)
			return;

		for(int i = 0; i < m_StoryModeRankToggleArr.Length; i++) {
			if(m_StoryModeRankToggleArr[i] == l_CurrentToggle) {
				_RankStorySubType = (RankSubType)i;
			}
		}

		// Re-renders from cached data with no new request.
		SetRankingData(_RankStorySubType);
	}		

	public void OnChangeBossModeRankToggle()
	{
		UIToggle l_CurrentToggle = UIToggle.current;
		
		if(l_CurrentToggle.value == false)
			return;
		if(m_LoadData == false)
			return;
		
		for(int i = 0; i < m_BossModeRankToggleArr.Length; i++) {
			if(m_BossModeRankToggleArr[i] == l_CurrentToggle) {
				_RankBossSubType = (RankSubType)i;
			}
		}

		SetRankingData(_RankBossSubType);
	}	

	RankSubType m_TempRankSubType;
	/// <summary>
	/// Maps the current mode's period to RankType for the reward request; the closing DAY return is
	/// only reached by values outside the enum.
	/// </summary>
	RankType GetRankSubType()
	{
		if((int)m_RankModeType == 0) {
			m_TempRankSubType = m_RankStorySubType;
		} else {
			m_TempRankSubType = m_RankBossSubType;
		}

		switch(m_TempRankSubType) {
			case RankSubType.Daily : 
				return RankType.DAY;
			case RankSubType.Weekly : 
				return RankType.WEEK;
			case RankSubType.Monthly : 
				return RankType.MONTH;
		}

		return RankType.DAY;
	}

	string m_RewardBoxName;
	public void OnRankRewardBoxButtonClick()
	{
		// Disabled until SetMyRank re-enables it, so one press sends one request.
		m_RewardBoxButton.enabled = false;
		// Box name is stored in data_manager before the request goes out.
		CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.m_RewardBoxNameStr = m_RewardBoxName;
		CYNOVIA.Common.Utils.DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.SendMsg(CYNOVIA.Common.Utils.e_message_manager.e_message_inside_game_rank_reward_send, new CYNOVIA.Common.Utils.mm_axf_Ranking_Reward((int)m_IngameModeType, (int)GetRankSubType()));
	}

	public UISprite m_PhotoShareSprite;

	public void OnRankFacebookShareButtonClick()
	{
		if(CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.IsFBLogin()) {
			CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.PhotoMyShare();
		} else {
			// After the login attempt the callback checks login again and shares only if it
			// succeeded.
			CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.FBLogin(() =>
			{
				if(CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.IsFBLogin()) {
					CYNOVIA.Common.Utils.DontDestroySingleton<FaceBookManager>.instance.PhotoMyShare();
				}
			});
		}
	}

	public void OnRankBadgeButtonClick()
	{
		CYNOVIA.Common.Utils.NormalSingleton<UIPopupRankBadge>.instance.OpenPopupRankBadge();
	}

	public void SetRewardSpriteColorReFrash()
	{
		// A Post value below 1 shows the share icon at full opacity; otherwise it is dimmed to
		// alpha 50/255, about 0.2.
		if(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserFacebookRewardInfo.Post < 1) {
			m_PhotoShareSprite.color = new Color(1f, 1f, 1f, 1f);
		} else {
			m_PhotoShareSprite.color = new Color(1f, 1f, 1f, 50f / 255f);
		}
	}
}
