/*
 * Shows a planet's name, its clear state and its reward slots, and starts a planet-mode game from
 * it. SetUIPlanet stores the planet row that the challenge button later copies into
 * InGameDataManager.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class UIPopupPlanet : UiBaseObject<UIPopupPlanet>
{
	public	GameObject	m_CompleteObject;
	public	UISprite[]	m_RewardItemSpriteArr;
	public	UILabel[]	m_RewardItemLabelArr;
	public	UILabel		m_PlanetTitleLabel;

	private	table_Planet_Info	m_Info;

	protected override void __Awake()
	{
		m_GO.SetActive(false);
	}

	/// <summary>
	/// Fills one sprite and one label for each reward, so both arrays need at least Reward.Length
	/// slots.
	/// </summary>
	public	void SetUIPlanet(table_Planet_Info p_Info)
	{
		m_Info = p_Info;
		if (m_Info.State == PlanetState.Clear)
			m_CompleteObject.SetActive(true);
		else
			m_CompleteObject.SetActive(false);

		m_PlanetTitleLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_Info.NameTextKey);
		for(int i = 0; i < m_Info.Reward.Length; i++)
		{
			m_RewardItemSpriteArr[i].spriteName = m_Info.Reward[i].ItemImage;
			m_RewardItemLabelArr[i].text = m_Info.Reward[i].ItemValue.ToString();
		}

		m_GO.SetActive(true);
	}

	/// <summary>
	/// Lack of energy shows a notice popup. Otherwise, only when DeckDataSetting returns true, it
	/// records the lobby page, battle deck, planet and mode, then sends the start message with this
	/// planet's Index.
	/// </summary>
	public void OnPlanetChallengeButtonClick()
	{
		if (DontDestroySingleton<data_manager>.instance.EnergyCheck() == false)
		{
			NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1,
					DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice),
					DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Shop_LackEnergy"),
					null,
					null);
		}
		else if (DontDestroySingleton<data_manager>.instance.DeckDataSetting())
		{
			DontDestroySingleton<data_manager>.instance.m_LobbyPageType = LobbyPageType.Planet_Page;

			DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_DeckIndex = (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType;
			
			DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo = m_Info;
			DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType = IngameType.PlanetMode;
			DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_startmode, new mm_axf_PlayMode(p_Mode: 1103, p_Deck: (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType, p_Index: 0), m_Info.Index);
		}
	}

	public void OnExitButtonClick()
	{
		m_GO.SetActive(false);
	}
}
