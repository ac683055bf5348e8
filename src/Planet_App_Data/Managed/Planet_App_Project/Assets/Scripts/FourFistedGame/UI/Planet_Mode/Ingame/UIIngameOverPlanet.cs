/*
 * Drives the planet-mode game-over panel. SetIngameOverPlanet fills the score, gold, box and
 * reward labels, switches between the success and failure layouts, and plays the GameOver
 * animation. The click handlers read state stored by that call, such as m_Success and
 * m_ContinueRubyCount, so it must run before them. Retry and Next both end in OnRetryAction, which
 * resets stage data and sends a start-mode message; Next first moves the current planet to the
 * following table entry. After a failure the player can continue through a rewarded ad or a ruby
 * payment, and after a success the accumulated counts go to Google Play achievements and
 * leaderboards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYNOVIA.Common.Utils;
using Utils = CYNOVIA.Common.Utils;
using UnityEngine;
using UnityEngine.Advertisements;

public class UIIngameOverPlanet : MonoBehaviour
{
	protected Transform m_Trans;

	protected GameObject m_GO;

	public UILabel m_SuccessLabel;

	public UILabel m_FailLabel;

	public UILabel m_GoldCountLabel;

	public UILabel m_BoxCountLabel;

	public UILabel m_ScoreLabel;

	public GameObject m_SpriteFailBoxObject;

	public GameObject m_SpriteCompleteObject;

	public UISprite m_NextArrowSprite;

	public UISprite[] m_RewardItemSpriteArr;

	public UILabel[] m_RewardItemLabelArr;

	public UIButton m_ListButton;

	public UIButton m_RetryButton;

	public UIButton m_NextButton;

	private Animator m_Animator;

	private table_Planet_Info m_PlanetInfo;

	public UILabel m_Label_Ads;

	public UIButton m_Button_AD;

	public UISprite m_Button_NotAD;

	public UILabel m_Label_RubyCountFront;

	public UILabel m_Label_RubyCountBack;

	public GameObject m_Button_Continue_Money;

	/// <summary>
	/// Cached in Awake. It is turned off after an ad request, which blocks repeat taps, and turned
	/// back on by each SetIngameOverPlanet call.
	/// </summary>
	private BoxCollider m_ButtonADCollider;

	/// <summary>
	/// Unity Ads result handler, set in OnADButtonClick only for the AdContinue reward type. Until
	/// that first happens it stays null.
	/// </summary>
	private Action<ShowResult> m_AdReultAction;

	/// <summary>
	/// Continue step used directly in the Windows editor and handed to AdMob as its reward action.
	/// </summary>
	private Action m_AdCloseAction;

	/// <summary>
	/// Kept from the last SetIngameOverPlanet call. OnRetryAction releases enemies to the pool only
	/// when this is false.
	/// </summary>
	private bool m_Success;

	/// <summary>
	/// Ruby price shown on the continue button. It is computed in the failure branch of
	/// SetIngameOverPlanet and checked against the user's cash in OnMoneyContinueButtonClick.
	/// </summary>
	private int m_ContinueRubyCount;

	/// <summary>
	/// Reused builder; each use first clears it with Remove(0, Length) so that earlier text does
	/// not prefix the new value.
	/// </summary>
	private StringBuilder m_TempStrBuil = new StringBuilder();

	public BoxCollider ButtonADCollider
	{
		get
		{
			return m_ButtonADCollider;
		}
	}

	/// <summary>
	/// Caches the components and the GameObject before hiding the panel. SetActive reads m_GO, so
	/// the order matters.
	/// </summary>
	private void Awake()
	{
		m_Animator = GetComponent<Animator>();
		m_ButtonADCollider = m_Button_AD.GetComponent<BoxCollider>();
		m_Trans = base.transform;
		m_GO = base.gameObject;
		Utils.DontDestroySingleton<UnityAdsManager>.instance.InitializeAction();
		SetActive(false);
	}

	/// <summary>
	/// p_Success defaults to false, which selects the failure layout with its continue options.
	/// </summary>
	public void SetIngameOverPlanet(int p_Score, int p_Gold, int p_Box, bool p_Success = false)
	{
		m_GO.SetActive(true);
		m_TempStrBuil.Remove(0, m_TempStrBuil.Length);
		// The "0,0" custom format groups thousands with the current culture's separator and keeps
		// at least two digits, so 1234567 shows as 1,234,567 and 5 shows as 05.
		m_ScoreLabel.text = m_TempStrBuil.AppendFormat("{0:0,0}", p_Score).ToString();
		m_GoldCountLabel.text = p_Gold.ToString();
		m_BoxCountLabel.text = p_Box.ToString();
		m_PlanetInfo = Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo;
		m_Button_AD.enabled = true;
		m_ButtonADCollider.enabled = true;
		m_Button_NotAD.enabled = false;
		// The sprite and label arrays are indexed by the planet's Reward entries, so each array
		// must hold at least Reward.Length elements.
		for (int i = 0; i < m_PlanetInfo.Reward.Length; i++)
		{
			m_RewardItemSpriteArr[i].spriteName = m_PlanetInfo.Reward[i].ItemImage;
			m_RewardItemLabelArr[i].text = m_PlanetInfo.Reward[i].ItemValue.ToString();
		}
		m_Success = p_Success;
		if (m_Success)
		{
			m_SuccessLabel.cachedGameObject.SetActive(true);
			m_FailLabel.cachedGameObject.SetActive(false);
			m_SpriteFailBoxObject.SetActive(false);
			// The complete marker depends on the planet's stored Clear state, not on this run's
			// result.
			if (m_PlanetInfo.State == PlanetState.Clear)
			{
				m_SpriteCompleteObject.SetActive(true);
			}
			else
			{
				m_SpriteCompleteObject.SetActive(false);
			}
			// Achievements and leaderboards are sent only on success.
			SocialAchievemenetGoogleSend();
			// The Next button is disabled when the current planet's Index matches the last entry
			// of m_TablePlanetInfoArr. OnNextButtonClick moves to the entry after the current one.
			if (m_PlanetInfo.Index == Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr[Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr.Length - 1].Index)
			{
				m_NextButton.enabled = false;
				m_NextButton.state = UIButtonColor.State.Disabled;
				m_NextArrowSprite.color = new Color(0.5f, 0.5f, 0.5f);
			}
			else
			{
				m_NextButton.enabled = true;
				m_NextButton.state = UIButtonColor.State.Normal;
				m_NextArrowSprite.color = new Color(1f, 1f, 1f);
			}
			// A cleared run offers no continue, so both continue buttons are hidden.
			m_Button_AD.gameObject.SetActive(false);
			m_Button_Continue_Money.SetActive(false);
		}
		else
		{
			// The reward type selects the continue path. AdContinue shows the ad button, and any
			// other value shows the ruby button.
			if (Utils.NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdContinue)
			{
				m_Button_AD.gameObject.SetActive(true);
				m_Button_Continue_Money.SetActive(false);
				// The label gets the same localized continue text whether or not an ad is ready
				// now.
				if (Utils.DontDestroySingleton<UnityAdsManager>.instance.IsAdsViewReady())
				{
					if (Utils.NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdContinue)
					{
						m_Label_Ads.text = Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Gameover_ADContinue");
					}
				}
				else if (Utils.NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdContinue)
				{
					m_Label_Ads.text = Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Gameover_ADContinue");
				}
			}
			else
			{
				m_Button_AD.gameObject.SetActive(false);
				m_Button_Continue_Money.SetActive(true);
				m_TempStrBuil.Remove(0, m_TempStrBuil.Length);
				// The price grows by 5 per earlier ruby continue: a count of 0 costs 5, and a
				// count of 2 costs 15, shown as -15 on both the front and back labels.
				m_ContinueRubyCount = Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_RubyContinueCount * 5 + 5;
				m_Label_RubyCountFront.text = (m_Label_RubyCountBack.text = m_TempStrBuil.AppendFormat("-{0}", m_ContinueRubyCount).ToString());
			}
			// On failure the complete marker is still shown for a planet already in Clear state;
			// otherwise the fail box is shown.
			if (m_PlanetInfo.State == PlanetState.Clear)
			{
				m_SpriteCompleteObject.SetActive(true);
				m_SpriteFailBoxObject.SetActive(false);
			}
			else
			{
				m_SpriteFailBoxObject.SetActive(true);
				m_SpriteCompleteObject.SetActive(false);
			}
			m_SuccessLabel.cachedGameObject.SetActive(false);
			m_FailLabel.cachedGameObject.SetActive(true);
			// Next is always disabled after a failure, so only List, Retry or a continue can
			// follow.
			m_NextButton.enabled = false;
			m_NextButton.state = UIButtonColor.State.Disabled;
			m_NextArrowSprite.color = new Color(0.5f, 0.5f, 0.5f);
		}
		// The animation starts only after every label and button has been set for this result.
		m_Animator.Play("GameOver");
	}

	public void SetActive(bool p_Active)
	{
		m_GO.SetActive(p_Active);
	}

	/// <summary>
	/// Both branches refresh the planet list, show the load indicator and signal that the result
	/// action has ended. Users whose IsBilling is not above zero get an AdmobCountCheck first.
	/// </summary>
	public void OnListButtonClick()
	{
		if (Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.IsBilling > 0)
		{
			Utils.DontDestroySingleton<data_manager>.instance.PlanetListRefresh();
			Utils.NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_game_loadindicator_use, null);
			Utils.NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_result_action_end, null);
		}
		else
		{
			Utils.DontDestroySingleton<data_manager>.instance.AdmobCountCheck();
			Utils.DontDestroySingleton<data_manager>.instance.PlanetListRefresh();
			Utils.NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_game_loadindicator_use, null);
			Utils.NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_result_action_end, null);
		}
	}

	/// <summary>
	/// EnergyCheck must pass before any retry; otherwise a notice popup with Shop_LackEnergy is
	/// shown and nothing else happens. AdmobCountCheck runs only for users whose IsBilling is not
	/// above zero.
	/// </summary>
	public void OnRetryButtonClick()
	{
		if (!Utils.DontDestroySingleton<data_manager>.instance.EnergyCheck())
		{
			Utils.NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Shop_LackEnergy"));
		}
		else if (Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.IsBilling > 0)
		{
			OnRetryAction();
		}
		else
		{
			Utils.DontDestroySingleton<data_manager>.instance.AdmobCountCheck();
			OnRetryAction();
		}
	}

	/// <summary>
	/// Shared restart step for Retry and Next. It stops all helper coroutines first, so no running
	/// routine acts on the state being reset.
	/// </summary>
	private void OnRetryAction()
	{
		ax.util.AXDontDestroyObject<CoroutineHelper>.instance.AllStopCorutine();
		// After a failure the enemies still on the stage are set to NONE states and released to
		// EnemyPoolManager, keyed by their transform's name.
		if (!m_Success)
		{
			for (int i = 0; i < Utils.NormalSingleton<StageManager>.instance.m_EnemyList.Count; i++)
			{
				Utils.NormalSingleton<StageManager>.instance.m_EnemyList[i].A_States = Enemy_Attack_States.NONE;
				Utils.NormalSingleton<StageManager>.instance.m_EnemyList[i].M_States = Enemy_Move_States.NONE;
				Utils.NormalSingleton<EnemyPoolManager>.instance.Relese_Pool_Object(Utils.NormalSingleton<StageManager>.instance.m_EnemyList[i].m_Trans.name, Utils.NormalSingleton<StageManager>.instance.m_EnemyList[i]);
			}
		}
		// The lobby page and refreshed planet list are set before the start message goes out. The
		// player count is fixed at 2 and the mode at PlanetMode.
		Utils.DontDestroySingleton<data_manager>.instance.m_LobbyPageType = LobbyPageType.Planet_Page;
		Utils.DontDestroySingleton<data_manager>.instance.PlanetListRefresh();
		Utils.DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_PlayerCount = 2;
		Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType = IngameType.PlanetMode;
		// The start message carries the stored deck index and the current m_IngamePlanetInfo
		// Index, so a planet set by OnNextButtonClick is the one that starts.
		Utils.DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_startmode, new mm_axf_PlayMode(1103, Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_DeckIndex, Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo.Index), null);
	}

	/// <summary>
	/// Same energy and IsBilling checks as Retry. Both branches then search the planet table for
	/// the current Index and store the entry after it as the new m_IngamePlanetInfo before
	/// restarting.
	/// </summary>
	public void OnNextButtonClick()
	{
		if (!Utils.DontDestroySingleton<data_manager>.instance.EnergyCheck())
		{
			Utils.NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Shop_LackEnergy"));
		}
		else if (Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.IsBilling > 0)
		{
			table_Planet_Info ingamePlanetInfo = Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo;
			for (int i = 0; i < Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr.Length; i++)
			{
				if (Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr[i].Index == ingamePlanetInfo.Index)
				{
					Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo = Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr[i + 1];
					break;
				}
			}
			OnRetryAction();
		}
		else
		{
			Utils.DontDestroySingleton<data_manager>.instance.AdmobCountCheck();
			table_Planet_Info ingamePlanetInfo2 = Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo;
			for (int j = 0; j < Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr.Length; j++)
			{
				if (Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr[j].Index == ingamePlanetInfo2.Index)
				{
					Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo = Utils.DontDestroySingleton<data_manager>.instance.m_TablePlanetInfoArr[j + 1];
					break;
				}
			}
			OnRetryAction();
		}
	}

	/// <summary>
	/// For AdContinue it stores a Unity Ads result handler and a close action that hides the panel,
	/// sets the reward type to AdRewardx2, continues the game and sends the ad-count message. For
	/// other reward types the delegates keep their earlier values.
	/// </summary>
	public void OnADButtonClick()
	{
		if (Utils.NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdContinue)
		{
			m_AdReultAction = ADContinueShowResult;
			m_AdCloseAction = delegate
			{
				Utils.NormalSingleton<UiIngameController>.instance.m_UIIngameOverPlanet.SetActive(false);
				Utils.NormalSingleton<InGameManager>.instance.m_IngameAdRewardType = IngameAdRewardType.AdRewardx2;
				Utils.NormalSingleton<InGameManager>.instance.ContinueGameStart();
				Utils.DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_advertisement_accumulatecount, null);
			};
		}
		// In the Windows editor the close action runs at once. On a device Unity Ads is used when
		// ready; otherwise AdMob is given the close action and asked to show a rewarded ad.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			if (m_AdCloseAction != null)
			{
				m_AdCloseAction();
			}
		}
		else if (Utils.DontDestroySingleton<UnityAdsManager>.instance.IsAdsViewReady())
		{
			Utils.DontDestroySingleton<UnityAdsManager>.instance.ShowRewardedAd(m_AdReultAction);
		}
		else
		{
			Utils.DontDestroySingleton<GoogleAdmobManager>.instance.SetRewardAction(m_AdCloseAction);
			Utils.DontDestroySingleton<GoogleAdmobManager>.instance.RewardShow();
		}
		// The collider is disabled on every path, including the editor one.
		m_ButtonADCollider.enabled = false;
	}

	/// <summary>
	/// Only a finished ad continues the game, and it applies the same steps as the close action in
	/// OnADButtonClick. A skipped or failed ad is only logged, and the panel stays open.
	/// </summary>
	public void ADContinueShowResult(ShowResult p_Result)
	{
		switch (p_Result)
		{
		case ShowResult.Finished:
			Utils.NormalSingleton<InGameManager>.instance.m_IngameAdRewardType = IngameAdRewardType.AdRewardx2;
			Utils.NormalSingleton<InGameManager>.instance.ContinueGameStart();
			Utils.DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_advertisement_accumulatecount, null);
			SetActive(false);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	/// <summary>
	/// Uses the price from the last SetIngameOverPlanet call. If the user's cash is below it, a
	/// no-ruby notice is shown. Otherwise a two-button popup shows the price in the localized
	/// Contents_Ingame_3Ruby text and is given a delegate that sends the cash-continue message.
	/// </summary>
	public void OnMoneyContinueButtonClick()
	{
		int cash = Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Cash;
		if (cash < m_ContinueRubyCount)
		{
			Utils.NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Ingame_NoRuby"));
			return;
		}
		Utils.NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button2, Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), string.Format(Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Ingame_3Ruby"), m_ContinueRubyCount), delegate
		{
			Utils.DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_ingame_cash_continue);
		});
	}

	/// <summary>
	/// Sends accumulated counts to 24 achievements: four each for bugs, blow flies, beetles and bug
	/// kings, two for bosses and six for item boxes.
	/// </summary>
	private void SocialAchievemenetGoogleSend()
	{
		GooglePlayManager instance = Utils.DontDestroySingleton<GooglePlayManager>.instance;
		Ingame_Infomation_Data ingameData = Utils.DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_01", ingameData.m_Social_BugAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_02", ingameData.m_Social_BugAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_03", ingameData.m_Social_BugAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_04", ingameData.m_Social_BugAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_05", ingameData.m_Social_BlowFlyAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_06", ingameData.m_Social_BlowFlyAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_07", ingameData.m_Social_BlowFlyAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_08", ingameData.m_Social_BlowFlyAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_09", ingameData.m_Social_BeetleAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_10", ingameData.m_Social_BeetleAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_11", ingameData.m_Social_BeetleAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_12", ingameData.m_Social_BeetleAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_13", ingameData.m_Social_BugKingAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_14", ingameData.m_Social_BugKingAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_15", ingameData.m_Social_BugKingAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_16", ingameData.m_Social_BugKingAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_17", ingameData.m_Social_BossAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_18", ingameData.m_Social_BossAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_19", ingameData.m_Social_ItemBoxAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_20", ingameData.m_Social_ItemBoxAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_21", ingameData.m_Social_ItemBoxAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_22", ingameData.m_Social_ItemBoxAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_23", ingameData.m_Social_ItemBoxAccumulateCount);
		instance.SetIncenmentAchievement("YOUR_ACHIEVEMENT_ID_24", ingameData.m_Social_ItemBoxAccumulateCount);
		// Runs after every achievement call, so all counts are read before InGameDataManager
		// reinitializes its social data.
		Utils.DontDestroySingleton<InGameDataManager>.instance.InitSocialAchievementData();
		// A leaderboard score goes out only for StoryMode or BossMode. OnRetryAction sets
		// PlanetMode, and that type posts no leaderboard entry.
		if (ingameData.m_IngameType == IngameType.StoryMode)
		{
			instance.SetLeaderBoardData("YOUR_LEADERBOARD_ID_STORY", ingameData.m_Score);
		}
		else if (ingameData.m_IngameType == IngameType.BossMode)
		{
			instance.SetLeaderBoardData("YOUR_LEADERBOARD_ID_BOSS", ingameData.m_Score);
		}
	}
}
