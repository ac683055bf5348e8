/*
 * Draws one ship or wing row in the ticket popup list and reports the player's choice. SetShipData
 * or SetWingData stores the type and deck data, then fills the class background, image, level and
 * card count gauge. The select highlight shows only when p_Select is true. The upgrade row found
 * while filling is kept for the info button, and m_TicketItemType decides which stored data object
 * the buttons use.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class TicketPopupItem : cUIScrollListBase //티켓 사용할 함선 리스트
{
    public UISprite m_DeckSprite;
    public UISprite m_DeckItemSprite;
    public UISprite m_DeckSelectSprite;
    public UISprite m_DeckGaugeBarSprite;
    public UISprite m_BulletIconSprite;
    public UILabel m_LvNumLabel;
    public UILabel m_GaugeCurLabel;
    public UILabel m_GaugeMaxLabel;
    /// <summary>
    /// Compared only with CardType.Ship, so any other value takes the wing path.
    /// </summary>
    public CardType m_TicketItemType;

    private DeckShipData m_DeckShipData;
    private DeckWingData m_DeckWingData;
    /// <summary>
    /// Set while filling and reused by OnInfoButtonClick, so a row must be filled before its info
    /// button is used.
    /// </summary>
    private table_Card_Upgrade_Info m_CardUpgradeInfo;

    public void SetShipData(CardType p_Type, DeckShipData p_Data, bool p_Select = false)
    {
        m_TicketItemType = p_Type;
        m_DeckShipData = p_Data;
        SetShipData();

        if (p_Select)
        {
            m_DeckSelectSprite.enabled = true;
        }
        else
        {
            m_DeckSelectSprite.enabled = false;
        }
    }

    private void SetShipData()
    {
        m_DeckSprite.spriteName = GallgDefine.GetClassDeckBGImg(m_DeckShipData.m_Info.Class);
        m_DeckItemSprite.spriteName = m_DeckShipData.m_Info.PrefabName;
        m_LvNumLabel.text = m_DeckShipData.m_Data.Level.ToString();
        m_GaugeCurLabel.text = m_DeckShipData.m_Data.Count.ToString();

        // Finds the upgrade row with CardType 101 and the ship's current Level, and its CardNum is
        // the gauge maximum.
        m_CardUpgradeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>().get_object<table_Card_Upgrade_Info>(x => x.CardType == 101 && x.Level == m_DeckShipData.m_Data.Level);
        m_GaugeMaxLabel.text = m_CardUpgradeInfo.CardNum.ToString();
        // Float division lets the bar fill partway, so Count 3 and CardNum 10 give 0.3.
        m_DeckGaugeBarSprite.fillAmount = ((float)m_DeckShipData.m_Data.Count / (float)m_CardUpgradeInfo.CardNum);
        m_BulletIconSprite.spriteName = m_DeckShipData.m_Info.BulletIcon;
    }

    public void SetWingData(CardType p_Type, DeckWingData p_Data, bool p_Select = false)
    {
        m_TicketItemType = p_Type;
        m_DeckWingData = p_Data;
        SetWingData();

        if (p_Select)
        {
            m_DeckSelectSprite.enabled = true;
        }
        else
        {
            m_DeckSelectSprite.enabled = false;
        }
    }

    private void SetWingData()

    {
        m_DeckSprite.spriteName = GallgDefine.GetClassDeckBGImg(m_DeckWingData.m_Info.Class);
        m_DeckItemSprite.spriteName = m_DeckWingData.m_Info.PrefabName;
        m_LvNumLabel.text = m_DeckWingData.m_Data.Level.ToString();
        m_GaugeCurLabel.text = m_DeckWingData.m_Data.Count.ToString();

        // Same lookup as for ships, but with CardType 102 and the wing's Level.
        m_CardUpgradeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>().get_object<table_Card_Upgrade_Info>(x => x.CardType == 102 && x.Level == m_DeckWingData.m_Data.Level);
        m_GaugeMaxLabel.text = m_CardUpgradeInfo.CardNum.ToString();
        m_DeckGaugeBarSprite.fillAmount = ((float)m_DeckWingData.m_Data.Count / (float)m_CardUpgradeInfo.CardNum);
    }

    public void OnInfoButtonClick()
    {
        if (m_TicketItemType == CardType.Ship)
        {
            // Passes the upgrade row kept from filling, with true as the third argument.
            NormalSingleton<UIPopupMachineInfo>.instance.SetShipDataInfo(m_DeckShipData, m_CardUpgradeInfo, true, MachineEventType.Normal);
        }
        else
        {
            NormalSingleton<UIPopupWingInfo>.instance.SetWingDataInfo(m_DeckWingData, m_CardUpgradeInfo, true, MachineEventType.Normal);
        }
    }

    public void OnSelectButonClick()
    {
        if (m_TicketItemType == CardType.Ship)
        {
            // The stored deck data itself is sent as the message payload.
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_chip_select_ship, m_DeckShipData, null);
        }
        else
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_chip_select_wing, m_DeckWingData, null);
        }
    }
}
