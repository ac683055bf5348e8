using UnityEngine;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

/// <summary>
/// 칩 티켓 팝업 : 칩으로 강화할 수 있는 함선/날개 리스트, 선택하면 칩 강화 요청
/// </summary>
public class UIPopupTicket : UiBaseObject<UIPopupTicket>
{
    public UIDraggablePanel2 m_TicketScroll;

    private ShopChipData m_ShopChipData;                                                // 사용할 칩
    private List<DeckShipData> m_ShipDataList = new List<DeckShipData>();               // 칩과 같은 등급의 보유 함선
    private List<DeckWingData> m_WingDataList = new List<DeckWingData>();               // 칩과 같은 등급의 보유 날개

    protected override void __Awake()
    {
        m_GO.SetActive(false);
        init_message_manager();
    }

    protected override void __Destroy()
    {
        release_message_manager();
    }

    void init_message_manager()
    {
        DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum,
            e_message_manager.e_message_inside_game_shop_chip_select_ship,
            e_message_manager.e_message_inside_game_shop_chip_select_wing);
    }

    void release_message_manager()
    {
        if (MessageManager.isAlive)
            DontDestroySingleton<MessageManager>.instance.RemoveAllReceiver(MessageHandler_enum);
    }

    void MessageHandler_enum(e_message_manager message, object obj)
    {
        switch (message)
        {
            case e_message_manager.e_message_inside_game_shop_chip_select_ship:
                {
                    DeckShipData v_Ship = (DeckShipData)obj;
                    if (v_Ship.m_Data.Level >= v_Ship.m_Info.MaxLevel)
                        ChipErrorPopup("Contents_Chip_NotFighter");
                    else
                        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_chip_upgrade_send, new ChipUpgradeSendPacket(m_ShopChipData.m_Data.Index, (int)ItemType.SHIP, v_Ship.m_Data.ListSN));
                }
                break;
            case e_message_manager.e_message_inside_game_shop_chip_select_wing:
                {
                    DeckWingData v_Wing = (DeckWingData)obj;
                    if (v_Wing.m_Data.Level >= v_Wing.m_Info.MaxLevel)
                        ChipErrorPopup("Contents_Chip_NotWing");
                    else
                        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_chip_upgrade_send, new ChipUpgradeSendPacket(m_ShopChipData.m_Data.Index, (int)ItemType.WING, v_Wing.m_Data.ListSN));
                }
                break;
        }
    }

    /// <summary>
    /// 칩의 종류(101 함선, 그 외 날개)와 등급이 같은 보유 기계를 리스트로 보여준다
    /// </summary>
    public void SetPopupTicket(ShopChipData p_Data)
    {
        m_ShopChipData = p_Data;
        m_ShipDataList.Clear();
        m_WingDataList.Clear();

        if (m_ShopChipData.m_Info.Type == 101)
        {
            List<User_ShipData> v_UserShipList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList;
            for (int i = 0; i < v_UserShipList.Count; i++)
            {
                DeckShipData v_Ship = new DeckShipData();
                v_Ship.m_Data = v_UserShipList[i];
                v_Ship.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_Ship.m_Data.Index);
                if (v_Ship.m_Info.Class == m_ShopChipData.m_Info.Class)
                    m_ShipDataList.Add(v_Ship);
            }
        }
        else
        {
            List<User_WingData> v_UserWingList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList;
            for (int i = 0; i < v_UserWingList.Count; i++)
            {
                DeckWingData v_Wing = new DeckWingData();
                v_Wing.m_Data = v_UserWingList[i];
                v_Wing.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_Wing.m_Data.Index);
                if (v_Wing.m_Info.Class == m_ShopChipData.m_Info.Class)
                    m_WingDataList.Add(v_Wing);
            }
        }

        m_GO.SetActive(true);
        m_TicketScroll.Init(m_ShopChipData.m_Info.Type == 101 ? m_ShipDataList.Count : m_WingDataList.Count, Delegate_List, true);
    }

    void Delegate_List(UIListItem p_Item, int i)
    {
        TicketPopupItem v_Item = p_Item.Target.GetComponent<TicketPopupItem>();
        if (m_ShopChipData.m_Info.Type == 101)
            v_Item.SetShipData(CardType.Ship, m_ShipDataList[i]);
        else
            v_Item.SetWingData(CardType.Wing, m_WingDataList[i]);
    }

    void ChipErrorPopup(string p_TextKey)
    {
        NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Title_Notice")
                                                                                            , DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_TextKey)
                                                                                            , null
                                                                                            , null);
    }

    public void OnExitButtonClick()
    {
        m_GO.SetActive(false);
    }
}
