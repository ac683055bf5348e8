/*
 * Shows one chip offer in the shop list and lets the purchase go ahead only if the player owns
 * something the chip can upgrade. SetChipItem stores the ShopChipData and fills the inherited card
 * sprites and labels. The images, price and buy type come from its m_Data row, and the name and
 * type text from its m_Info row. On a buy click, UseUpgradeCheck scans the player's ship or wing
 * list. A positive result shows a notice popup and stops there. Otherwise the price check runs,
 * and if it returns zero or below, the ticket popup opens with the same chip data.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class Chip_Item : Money_Item //칩 상점 아이템
{
    /// <summary>
    /// Set only by SetChipItem and read by every other method, so SetChipItem must run before
    /// SetUiData or a buy click.
    /// </summary>
    private ShopChipData m_ShopChipData;

    public UILabel m_SaleLabel; //세일 수치 라벨
    /// <summary>
    /// Holds the localized notice text chosen in OnBuyButtonClick.
    /// </summary>
    private string v_ContentStr;

    //테이블
    private System.Collections.Generic.List<User_ShipData> m_UserShipdataList;
    /// <summary>
    /// These list and info fields are overwritten on every UseUpgradeCheck call and carry nothing
    /// between calls.
    /// </summary>
    private System.Collections.Generic.List<User_WingData> m_UserWingdataList;
    private table_Ship_Info m_Ship_Info;
    private table_Wing_Info m_Wing_Info;

    protected override void _Awake()
    {

    }

    //데이터 세팅
    public void SetChipItem(ShopChipData p_Data)
    {
        m_ShopChipData = p_Data;
        SetUiData();
    }

    protected override void SetUiData()
    {
        m_Item_LightSprite.spriteName       = m_ShopChipData.m_Data.CardTopImage; //카드탑이미지
        m_Item_CardBGSprite.spriteName      = m_ShopChipData.m_Data.CardBottomImage; //카드바닥이미지
        m_Item_MainSprite.spriteName        = m_ShopChipData.m_Data.IconImage; //칩이미지
        m_Item_MoneySprite.spriteName       = GallgUtility.GetUIPriceTypeStr(m_ShopChipData.m_Data.BuyType); //화폐이미지
        m_Item_Name_Label.text              = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_ShopChipData.m_Info.NameTextKey); //이름
        m_Item_DescriptionLabel.text        = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_ShopChipData.m_Info.TypeTextKey); //설명
        m_Item_PriceLabel.text              = m_ShopChipData.m_Data.Price.ToString(); //가격
        // The Event value is shown as the sale figure, as plain number text.
        m_SaleLabel.text                    = m_ShopChipData.m_Data.Event.ToString(); //세일수치
    }

    public override void OnBuyButtonClick()
    {
        // Comes back as 0 when an owned item can still be upgraded, and as the chip's Type
        // otherwise.
        int retValue = UseUpgradeCheck();

        if (retValue > 0)
        {
            // Type 101 picks the fighter message key, and any other positive Type picks the wing
            // message key.
            if (retValue == 101)
            {
                v_ContentStr = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Chip_NotFighter");
            }
            else
            {
                v_ContentStr = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Chip_NotWing");
            }
            // A single-button notice with no callbacks, so the purchase does not continue from
            // here.
            NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Title_Notice")
                                                                                                , v_ContentStr
                                                                                                , null
                                                                                                , null);
        }
        else
        {
            int tmpId = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_ShopChipData.m_Data.BuyType, m_ShopChipData.m_Data.Price, null);
            // Only a result of zero or below moves on to the ticket popup, where the upgrade
            // target is chosen.
            if (tmpId <= 0)
            {
                NormalSingleton<UIPopupTicket>.instance.SetPopupTicket(m_ShopChipData);
            }
        }
    }

    /// <summary>
    /// Returns 0 at the first owned item that has the chip's Class and a Level below its MaxLevel.
    /// For example, with chip Class 2 and an owned Class 2 ship at Level 4 with MaxLevel 10, it
    /// returns 0. If the list is empty or null, or every matching item is at its max, it returns
    /// Type, so a Type of zero or below never blocks the purchase.
    /// </summary>
    private int UseUpgradeCheck()
    {
        // Type 101 checks the user's ship list, and every other Type checks the wing list.
        if (m_ShopChipData.m_Info.Type == 101)
        {
            m_UserShipdataList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList;
            if (m_UserShipdataList == null || m_UserShipdataList.Count <= 0)
            {
                return m_ShopChipData.m_Info.Type;
            }

            for (int i = 0; i < m_UserShipdataList.Count; ++i)
            {
                // Each owned entry's Index is looked up in the table to get its Class and
                // MaxLevel.
                m_Ship_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(m_UserShipdataList[i].Index);
                if (m_Ship_Info.Class == m_ShopChipData.m_Info.Class 
                    && m_UserShipdataList[i].Level < m_Ship_Info.MaxLevel)
                {
                    return 0;
                }
            }
        }
        else
        {
            m_UserWingdataList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList;
            if (m_UserWingdataList == null || m_UserWingdataList.Count <= 0)
            {
                return m_ShopChipData.m_Info.Type;
            }

            for (int i = 0; i < m_UserWingdataList.Count; ++i)
            {
                m_Wing_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(m_UserWingdataList[i].Index);
                if (m_Wing_Info.Class == m_ShopChipData.m_Info.Class 
                    && m_UserWingdataList[i].Level < m_Wing_Info.MaxLevel)
                {
                    return 0;
                }
            }
        }
        return m_ShopChipData.m_Info.Type;
    }
}
