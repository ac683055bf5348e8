using UnityEngine;
using System.Collections;
using System.Text;
using System;
using CYNOVIA.Common.Utils;

public class UIPopupWingInfo : UiBaseObject<UIPopupWingInfo>
{
	public  UILabel	
		m_LabelClass,
		m_LabelType,
		m_LabelName,
		m_LabelLv,
		m_LabelMaxLv,
		m_LabelPower,
		m_LabelCurrCardNum,
		m_LabelMaxCarNum,
		m_LabelPrice,
		m_LabelRewardRuby,
		m_LabelRewardComplete,

		m_LabelExperienceTime,
		m_LabelExperiencePrice,
		m_LabalExperienceCount;

	public  UISprite	
		m_SpriteTarget,
		m_SpriteGauge,
		m_SpritePriceIcon;

	public  GameObject	
		m_UpgradeButton,
		m_UpgradeLock,
		m_GaugeObject,
		m_MaxLevelObject,

		m_TrialVersionObject,
		m_MaxLevelRewardObject;

	private StringBuilder m_StrBuil = new StringBuilder();

	private	table_Card_Upgrade_Info	m_CardUpgradeInfo;
	private table_WingLevel_Info	m_CurrentLevelInfo;
	
	private	DeckWingData			m_WingData;
	private table_Bullet_Type_Info	m_TempBulletTypeInfo;

	#region 윙 무료 체험하기
	private TimeSpan				m_Timespan;
	private DateTime				m_ExperienceTime;
	private IEnumerator				m_Timer;
	private table_FreeExperience_Info m_FreeExperienceInfo;
	#endregion

	protected override void __Awake()
	{
		m_GO.SetActive(false);
	}

	public	void SetWingDataInfo(DeckWingData p_WingData, table_Card_Upgrade_Info p_UpgradeInfo, bool p_NotUpgrade = false, MachineEventType p_EventType = MachineEventType.Normal)
	{
		m_GO.SetActive(true);
		m_WingData = p_WingData;
		m_CardUpgradeInfo = p_UpgradeInfo;
		m_SpriteTarget.spriteName = m_WingData.m_Info.PrefabName;

		m_LabelClass.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_WingData.m_Info.ClassTextKey);
		m_LabelType.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_WingData.m_Info.TypeTextKey);
		m_LabelName.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_WingData.m_Info.NameTextKey);
		m_LabelLv.text = m_WingData.m_Data.Level.ToString();
		m_LabelMaxLv.text = m_WingData.m_Info.MaxLevel.ToString();
		m_LabelRewardRuby.text = m_WingData.m_Info.RewardRuby.ToString();

		m_CurrentLevelInfo = m_WingData.m_Info.LevelInfo[m_WingData.m_Data.Level - 1];

		if (p_EventType == MachineEventType.Event)
		{
			m_FreeExperienceInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(m_WingData.m_Data.Index);
			
			m_TrialVersionObject.SetActive(true);
			m_UpgradeButton.SetActive(false);
			m_GaugeObject.SetActive(false);
			m_MaxLevelObject.SetActive(true);
			m_MaxLevelRewardObject.SetActive(true);
			m_LabelRewardComplete.cachedGameObject.SetActive(false);
			
			DateTime.TryParse(m_WingData.m_Data.ExpireTime, out m_ExperienceTime);
			
			m_Timespan = m_ExperienceTime - DateTime.Now;

			if (m_Timespan.TotalSeconds <= 0) // 이벤트 종료
			{
				m_Timespan = TimeSpan.Zero;
				m_StrBuil.Remove(0, m_StrBuil.Length);
				m_StrBuil.AppendFormat("{0:D2}:{1:D2}:{2:D2}", m_Timespan.Hours + (m_Timespan.Days * 24), m_Timespan.Minutes, m_Timespan.Seconds);
				m_LabelExperienceTime.text = m_StrBuil.ToString();
			}
			else 
				ExperienceTimer();

			m_LabelExperiencePrice.text = m_FreeExperienceInfo.BuyValue.ToString();
			
			int num = m_FreeExperienceInfo.PlayCount - m_WingData.m_Data.PlayCount;
			if (num <= 0)
				num = 0;
			m_LabalExperienceCount.text = num.ToString();
		}
		else
		{
			m_TrialVersionObject.SetActive(false);

			if (m_WingData.m_Data.Level >= m_WingData.m_Info.MaxLevel)
			{
				m_GaugeObject.SetActive(false);
				m_MaxLevelObject.SetActive(true);
				m_UpgradeButton.SetActive(false);

				if(m_WingData.m_Data.RewardMaxLevel > 0)
				{
					m_MaxLevelRewardObject.SetActive(false);
					m_LabelRewardComplete.cachedGameObject.SetActive(true);

					m_StrBuil.Remove(0, m_StrBuil.Length);
					m_StrBuil.AppendFormat("[F1FF00]{0}[-]", m_WingData.m_Info.RewardRuby);
					m_LabelRewardComplete.text = string.Format(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Cupon_GetRuby"), m_StrBuil.ToString());
				}
				else
				{
					m_MaxLevelRewardObject.SetActive(true);
					m_LabelRewardComplete.cachedGameObject.SetActive(false);
				}
			}
			else
			{
				m_GaugeObject.SetActive(true);
				m_MaxLevelObject.SetActive(false);
				m_MaxLevelRewardObject.SetActive(true);
				m_LabelRewardComplete.cachedGameObject.SetActive(false);

				m_LabelCurrCardNum.text = m_WingData.m_Data.Count.ToString();
				m_LabelMaxCarNum.text = m_CardUpgradeInfo.CardNum.ToString();

				// 다음 레벨까지 남은 카드 계산
				m_SpriteGauge.fillAmount =  (float)m_WingData.m_Data.Count / (float)m_CardUpgradeInfo.CardNum ;

				m_LabelPrice.text = m_CardUpgradeInfo.UpgradePrice.ToString();
				m_SpritePriceIcon.spriteName = GallgUtility.GetUIPriceTypeStr(m_CardUpgradeInfo.BuyType);
				
				// 업그레이드 불가능한 UI일시
				if (p_NotUpgrade == false)
				{
					m_UpgradeButton.SetActive(true);
					if (m_WingData.m_Data.Count >= m_CardUpgradeInfo.CardNum)
						m_UpgradeLock.SetActive(false);
					else
						m_UpgradeLock.SetActive(true);
				}
				else if (p_NotUpgrade == true)
				{
					m_UpgradeButton.SetActive(false);
				}

			}
		}
		
		// 윙은 레벨마다 탄 하나
		if (m_CurrentLevelInfo.BulletPoint > 0)
		{
			m_TempBulletTypeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>(m_CurrentLevelInfo.BulletPoint);
			m_LabelPower.text = m_TempBulletTypeInfo.Power.ToString();
		}
		else
			m_LabelPower.text = "0";
	}

	public	void ExperienceTimer()
	{
		if(m_Timer != null)
		{
			StopCoroutine(m_Timer);
			m_Timer = null;
		}

		m_Timer = _ExperienceTimer();
		StartCoroutine(m_Timer);
	}

	IEnumerator _ExperienceTimer()
	{
		while(true)
		{
			m_StrBuil.Remove(0, m_StrBuil.Length);
			m_StrBuil.AppendFormat("{0:D2}:{1:D2}:{2:D2}", m_Timespan.Hours + (m_Timespan.Days * 24), m_Timespan.Minutes, m_Timespan.Seconds);
			m_LabelExperienceTime.text = m_StrBuil.ToString();

			if (m_Timespan.TotalSeconds <= 0)
			{
				m_Timespan = TimeSpan.Zero;
				m_StrBuil.Remove(0, m_StrBuil.Length);
				m_StrBuil.AppendFormat("{0:D2}:{1:D2}:{2:D2}", m_Timespan.Hours, m_Timespan.Minutes, m_Timespan.Seconds);
				m_LabelExperienceTime.text = m_StrBuil.ToString();
				yield break;
			}

			yield return Yielders.Get(1f);
			m_Timespan -= TimeSpan.FromSeconds(1d);
		}
	}

	public void OnUpgradeButton()
	{
		int errorPopupIndex = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_CardUpgradeInfo.BuyType, m_CardUpgradeInfo.UpgradePrice, () => OnExitButton());
		if (0 >= errorPopupIndex)
			DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_upgrade_send, new DeckUpgradeSendPacket(m_WingData.m_Data.ListSN, (int)(ItemType.WING)), null);
	}

	public void OnEventBuyButton()
	{
		int errorPopupIndex = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup((int)(BuyType.CASH), m_FreeExperienceInfo.BuyValue, () => OnExitButton());
		
		if (0 >= errorPopupIndex)
		{
			NormalSingleton<UIPopupBuyInfo>.instance.SetPopupBuyInfo(m_WingData.m_Info.PrefabName, m_WingData.m_Info.NameTextKey, "Contents_Shop_BuyQuestion", string.Empty, 0, GallgUtility.GetUIPriceTypeStr((int)BuyType.CASH), m_FreeExperienceInfo.BuyValue,
			() =>
			{
				OnExitButton();
				DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_event_experience_buy, new DeckUpgradeSendPacket(m_WingData.m_Data.ListSN, (int)(ItemType.WING)), null);
			});
		}
	}

	public void OnExitButton()
	{
		// 윙 이벤트 타이머 종료
		if (m_Timer != null)
		{
			StopCoroutine(m_Timer);
			m_Timer = null;
		}
		
		m_GO.SetActive(false);
	}
}
