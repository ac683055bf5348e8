/*
 * Shows a reward popup that works in one of two modes. In single mode, SetPopupMoneyInfo shows one
 * icon and message and runs an optional callback on OK. In list mode, an overload of
 * SetPopupMoneyList fills m_CouponRewardList and resets m_ListCount, and SetPopListData shows one
 * entry at a time. Each OK press shows the next entry until the list runs out. The three overloads
 * turn coupon rewards, social-action rewards or an experience purchase result into the same
 * CouponRewardCompleteData form.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Text;
using CYNOVIA.Common.Utils;
using System;

public class UIPopupMoneyInfo : UiBaseObject<UIPopupMoneyInfo>
{
	public UILabel m_Label_Info;
	public UILabel m_Label_Message;

	public UISprite m_Sprite_GetIcon;

	/// <summary>
	/// Picks what OK does: run the callback and close, or move to the next list entry.
	/// </summary>
	private bool m_IsMoneyList;
	/// <summary>
	/// Index of the next entry to show; it already points past the entry now on screen.
	/// </summary>
	private int m_ListCount;
	private List<CouponRewardCompleteData> m_CouponRewardList = new List<CouponRewardCompleteData>();
	private StringBuilder m_StrBuil = new StringBuilder();

	private TextLocalizeManager m_TextLocalManager;
	private Action m_InfoAction;

	protected override void __Awake()
	{
		m_GO.SetActive(false);
		m_TextLocalManager = DontDestroySingleton<TextLocalizeManager>.instance;
	}

	/// <summary>
	/// Single mode: p_Title is a localization key, while p_Message is shown as given.
	/// </summary>
	public void SetPopupMoneyInfo(string p_GetIcon, string p_Title = "", string p_Message = "", Action p_Action = null)
	{
		m_IsMoneyList = false;
		m_Sprite_GetIcon.spriteName = p_GetIcon;
		m_Label_Info.text = m_TextLocalManager.GetLocalizeText(p_Title);
		m_Label_Message.text = p_Message;
		m_InfoAction = p_Action;
		m_GO.SetActive(true);
	}

	/// <summary>
	/// Uses the given list itself as the queue, not a copy, and shows its first entry straight
	/// away.
	/// </summary>
	public void SetPopupMoneyList(List<CouponRewardCompleteData> p_List, string p_Title = "")
	{
		m_IsMoneyList = true;
		m_CouponRewardList = p_List;
		m_ListCount = 0;
		m_Label_Info.text = m_TextLocalManager.GetLocalizeText(p_Title);
		SetPopListData();
		m_GO.SetActive(true);
	}

	/// <summary>
	/// Converts each social-action reward. ItemInfo01 wins and gives only an index; ItemInfo02
	/// gives an index and a count; with neither, the item info keeps its defaults.
	/// </summary>
	public void SetPopupMoneyList(List<FaceBookActionRewarData> p_List, string p_Title = "")
	{
		m_IsMoneyList = true;

		m_CouponRewardList.Clear();

		for(int i = 0; i < p_List.Count; ++i)
		{
			CouponRewardCompleteData couponData = new CouponRewardCompleteData();
			couponData.RewardItemType = p_List[i].ItemType;
			couponData.RewardItemValue = p_List[i].ItemValue;
			couponData.RewardItemInfo = new DeckLevelUpInfoData();
			if (p_List[i].ItemInfo01 != null)
			{
				couponData.RewardItemInfo.Index = p_List[i].ItemInfo01.Index;
			}
			else if(p_List[i].ItemInfo02 != null)
			{
				couponData.RewardItemInfo.Index = p_List[i].ItemInfo02.Index;
				couponData.RewardItemInfo.Count = p_List[i].ItemInfo02.RewardCount;
			}
			m_CouponRewardList.Add(couponData);
		}

		m_ListCount = 0;
		m_Label_Info.text = m_TextLocalManager.GetLocalizeText(p_Title);
		SetPopListData();
		m_GO.SetActive(true);
	}

	// 쉽 보상 가져오기
	public void SetPopupMoneyList(ExperienceSendPacket p_Data, string p_Title = "")
	{
		m_IsMoneyList = true;
		m_CouponRewardList.Clear();
        CouponRewardCompleteData couponData;

		if (p_Data.data.UserShipInfo != null && p_Data.data.UserShipInfo.Index > 0)
		{
			couponData = new CouponRewardCompleteData();
			couponData.RewardItemInfo = new DeckLevelUpInfoData();
			couponData.RewardItemType = (int)ItemType.SHIP;
			couponData.RewardItemInfo.Index = p_Data.data.UserShipInfo.Index;
			m_CouponRewardList.Add(couponData);
		}

		if (p_Data.data.UserWingInfo != null && p_Data.data.UserWingInfo.Index > 0)
		{
			couponData = new CouponRewardCompleteData();
			couponData.RewardItemInfo = new DeckLevelUpInfoData();
			couponData.RewardItemType = (int)ItemType.WING;
			couponData.RewardItemInfo.Index = p_Data.data.UserWingInfo.Index;
			m_CouponRewardList.Add(couponData);
		}

		if (p_Data.data.UserHelperInfo != null && p_Data.data.UserHelperInfo.Index > 0)
		{
			couponData = new CouponRewardCompleteData();
			couponData.RewardItemInfo = new DeckLevelUpInfoData();
			couponData.RewardItemType = (int)ItemType.HELPER;
			couponData.RewardItemInfo.Index = p_Data.data.UserHelperInfo.Index;
			m_CouponRewardList.Add(couponData);
		}

		// With no rewards the popup is not shown at all, although m_IsMoneyList has already been
		// set to true.
		if(m_CouponRewardList.Count > 0)
		{
			m_ListCount = 0;
			m_Label_Info.text = m_TextLocalManager.GetLocalizeText(p_Title);
			SetPopListData();
			m_GO.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the entry at m_ListCount, advances the index, and returns true. Returns false with no
	/// change once all entries are shown; for example, with 3 entries the fourth call returns
	/// false.
	/// </summary>
	private bool SetPopListData()
	{
		bool isListUpdate = false;

		if (m_ListCount < m_CouponRewardList.Count)
		{
			m_StrBuil.Remove(0, m_StrBuil.Length);

			// Gold and cash use a localized format with the amount. Ship, wing and helper show
			// their name with "!". Shield, bomb and nitro show their name and count. A type not
			// listed leaves the message empty and the icon unchanged.
			switch ((ItemType)m_CouponRewardList[m_ListCount].RewardItemType)
			{
				case ItemType.GOLD:
					m_StrBuil.AppendFormat(m_TextLocalManager.GetLocalizeText("Contents_Cupon_GetGold"), m_CouponRewardList[m_ListCount].RewardItemValue);
					m_Sprite_GetIcon.spriteName = "Ui_Icon_Gold02";
					break;
				case ItemType.CASH:
					m_StrBuil.AppendFormat(m_TextLocalManager.GetLocalizeText("Contents_Cupon_GetRuby"), m_CouponRewardList[m_ListCount].RewardItemValue);
					m_Sprite_GetIcon.spriteName = "Ui_Icon_Ruby02";
					break;
				case ItemType.SHIP:
					table_Ship table = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>();
					table_Ship_Info shipInfo = table.get_object<table_Ship_Info>(m_CouponRewardList[m_ListCount].RewardItemInfo.Index);
					m_StrBuil.AppendFormat("{0}!", m_TextLocalManager.GetLocalizeText(shipInfo.NameTextKey));
					m_Sprite_GetIcon.spriteName = shipInfo.PrefabName;
					break;
				case ItemType.WING:
					table_Wing tableWing = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>();
					table_Wing_Info wingInfo = tableWing.get_object<table_Wing_Info>(m_CouponRewardList[m_ListCount].RewardItemInfo.Index);
					m_StrBuil.AppendFormat("{0}!", m_TextLocalManager.GetLocalizeText(wingInfo.NameTextKey));
					m_Sprite_GetIcon.spriteName = wingInfo.PrefabName;
					break;
				case ItemType.HELPER:
					table_Helper tableHelper = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>();
					table_Helper_Info helperInfo = tableHelper.get_object<table_Helper_Info>(m_CouponRewardList[m_ListCount].RewardItemInfo.Index);
					m_StrBuil.AppendFormat("{0}!", m_TextLocalManager.GetLocalizeText(helperInfo.NameTextKey));
					m_Sprite_GetIcon.spriteName = helperInfo.PrefabName;
					break;
				case ItemType.SHIELD:
					table_Shield tableShield = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Shield>();
					table_Shield_Info shieldInfo = tableShield.get_object<table_Shield_Info>(m_CouponRewardList[m_ListCount].RewardItemInfo.Index);
					m_StrBuil.AppendFormat("{0} {1}!", m_TextLocalManager.GetLocalizeText(shieldInfo.NameTextKey), m_CouponRewardList[m_ListCount].RewardItemInfo.Count);
					// The icon comes from the matching item in shop tab 4. SingleOrDefault throws
					// if more than one item has that index.
					ShopTabData shieldTabData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == m_CouponRewardList[m_ListCount].RewardItemInfo.Index).SingleOrDefault();
					m_Sprite_GetIcon.spriteName = shieldTabData.IconImage;
					break;
				case ItemType.BOMB:
					table_Bomb tableBomb = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bomb>();
					table_Bomb_Info bombInfo = tableBomb.get_object<table_Bomb_Info>(m_CouponRewardList[m_ListCount].RewardItemInfo.Index);
					m_StrBuil.AppendFormat("{0} {1}!", m_TextLocalManager.GetLocalizeText(bombInfo.NameTextKey), m_CouponRewardList[m_ListCount].RewardItemInfo.Count);
					ShopTabData bombTabData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == m_CouponRewardList[m_ListCount].RewardItemInfo.Index).SingleOrDefault();
					m_Sprite_GetIcon.spriteName = bombTabData.IconImage;
					break;
				case ItemType.NITRO:
					table_Nitro tableNitro = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Nitro>();
					table_Nitro_Info nitroInfo = tableNitro.get_object<table_Nitro_Info>(m_CouponRewardList[m_ListCount].RewardItemInfo.Index);
					m_StrBuil.AppendFormat("{0} {1}!", m_TextLocalManager.GetLocalizeText(nitroInfo.NameTextKey), m_CouponRewardList[m_ListCount].RewardItemInfo.Count);
					ShopTabData nitroTabData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == m_CouponRewardList[m_ListCount].RewardItemInfo.Index).SingleOrDefault();
					m_Sprite_GetIcon.spriteName = nitroTabData.IconImage;
					break;
			}
			m_Label_Message.text = m_StrBuil.ToString();
			isListUpdate = true;
			m_ListCount++;
		}

		return isListUpdate;
	}

	/// <summary>
	/// In list mode the popup closes only when no entry is left to show.
	/// </summary>
	public void OnOKButtonClick()
	{
		if(!m_IsMoneyList)
		{
			if (m_InfoAction != null)
				m_InfoAction();

			m_GO.SetActive(false);
		}
		else if (!SetPopListData())
		{
			m_GO.SetActive(false);
		}
	}
}
