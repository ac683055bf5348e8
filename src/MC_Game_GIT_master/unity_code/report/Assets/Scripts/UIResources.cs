/*
 * Header bar showing gold, ruby and energy counts from data_manager, with plus buttons that open
 * the matching shop tab or the energy popup. Init redraws the labels and starts data_manager's
 * energy countdown from the stored cooltime, or from zero when energy is full or no cooltime is
 * left. A coroutine redraws the remaining time as mm:ss once a second from
 * data_manager.m_EnergyInitTimeSpan until it reaches zero, and EnergyInitRefresh stops any running
 * copy before starting a new one, so only one runs.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using CYNOVIA.Common.Utils;

public class UIResources : UiBaseObject<UIResources>
{
	public UILabel m_GoldLabel;
	public UILabel m_RubyLabel;
	public UILabel m_EnergyLabel;
	public UIButton m_GoldButton;
	public UIButton m_RubyButton;
	public UIButton m_EnergyButton;

	public UILabel m_EnergyTimeLabel;
	IEnumerator m_EnergyInitTimeRoutine;
	StringBuilder m_StrBuilder = new StringBuilder();

	protected override void __Awake()
	{
		// Click handlers are added in code, once per Awake.
		EventDelegate.Add(m_GoldButton.onClick, OnGoldPlusClick);
		EventDelegate.Add(m_RubyButton.onClick, OnRubyPlusClick);
		EventDelegate.Add(m_EnergyButton.onClick, OnEnergyPlusClick);
		Init();
	}
	
	protected override void __Destroy()
	{
	}
	
	/// <summary>
	/// Unity stops coroutines when the object is deactivated, so the countdown restarts whenever
	/// the bar is shown again.
	/// </summary>
	void OnEnable()
	{
		EnergyInitRefresh();
	}
	
	public override void Init()
	{
		Reflash();
		// Full energy resets the countdown and clears the stored cooltime, so a stale cooltime
		// cannot restart the timer.
		if(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina >= CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.PlanetDefaultStamina) {
			CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(0);
			CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime = 0;
		} else if(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime > 0) {
			CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime);
		} else {
			CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(0);
		}
	}
	
	public override void Reflash()
	{
		SetRubyNum(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Cash);
		SetGoldNum(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Gold);
		SetEnergyNum(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina);
	}

	public void EnergyTimeActive(bool p_Active)
	{
		// Showing the label also restarts its countdown; hiding it leaves any running coroutine
		// going.
		m_EnergyTimeLabel.cachedGameObject.SetActive(p_Active);
		if(p_Active)
			EnergyInitRefresh();
	}

	public void SetRubyNum(int p_Num)
	{
		m_RubyLabel.text = p_Num.ToString();
	}

	public void SetGoldNum(int p_Num)
	{
		m_GoldLabel.text = p_Num.ToString();
	}

	public void SetEnergyNum(int p_Num)
	{
		m_EnergyLabel.text = p_Num.ToString();
	}

	public void EnergyInitRefresh()
	{
		// Starts nothing when no time remains; a running coroutine is stopped first so two never
		// update the label.
		if(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.m_EnergyInitTimeSpan.TotalSeconds > 0) {
			if(m_EnergyInitTimeRoutine != null) {
				StopCoroutine(m_EnergyInitTimeRoutine);
			}
			m_EnergyInitTimeRoutine = EnergyInitTimer();
			StartCoroutine(m_EnergyInitTimeRoutine);
		}
	}

	IEnumerator EnergyInitTimer()
	{
		while(true) {
			m_StrBuilder.Remove(0, m_StrBuilder.Length);
			// Uses the Minutes and Seconds parts, so 4 min 5 s shows "04:05" and 1 h 2 min shows
			// "02:00", dropping the hour.
			m_StrBuilder.AppendFormat("{0:D2}:{1:D2}", CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.m_EnergyInitTimeSpan.Minutes, CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.m_EnergyInitTimeSpan.Seconds);
			m_EnergyTimeLabel.text = m_StrBuilder.ToString();
			// The label is written before this check, so the final 00:00 is shown before the loop
			// ends.
			if(CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.m_EnergyInitTimeSpan.TotalSeconds <= 0)
				break;
			// Waits about a second between redraws; the time itself is updated by data_manager.
			yield return Yielders.Get(1f);
		}
	}

	void OnRubyPlusClick()
	{
		// The main menu switches to the shop first, then the shop selects its money tab.
		CYNOVIA.Common.Utils.NormalSingleton<UIMainMenu>.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Shop);
		CYNOVIA.Common.Utils.NormalSingleton<UIShop>.instance.ForceShopMoneyToggle(UIShop.ShopMoneyType.Ruby);
	}

	void OnGoldPlusClick()
	{
		CYNOVIA.Common.Utils.NormalSingleton<UIMainMenu>.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Shop);
		CYNOVIA.Common.Utils.NormalSingleton<UIShop>.instance.ForceShopMoneyToggle(UIShop.ShopMoneyType.Gold);
	}

	void OnEnergyPlusClick()
	{
		CYNOVIA.Common.Utils.NormalSingleton<UIPopupPlanetShop>.instance.SetUIPlanetShop(true);
	}
}
