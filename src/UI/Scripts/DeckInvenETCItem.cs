/*
 * Shows one bomb, shield or nitro entry in the deck inventory and sends equip or clear messages
 * for it. Awake hides the New, select and in-use markers. SetDeckInvenItem stores the data and
 * parses its creation time before UseAndNewCheck, which uses that time for the New marker and
 * syncs m_DeckSelect with m_Deck. SetETCData then finds the matching shop tab entry for the icon
 * and maps the entry's type to the ItemType that both click handlers send as the machine type.
 */
using UnityEngine;
using System;
using System.Linq;
using CYNOVIA.Common.Utils;

public class DeckInvenETCItem : cUIScrollListBase
{
    public GameObject m_Use_Object;
    public UISprite m_Sprite_CardDeck;
    public UISprite m_Sprite_New;
    public UISprite m_Sprite_Select;
    public UISprite m_Sprite_Content;
    public UILabel m_Label_Count;
    public UIButton m_Button_Info;

    DeckETCData m_ETCData; //장착체크, 카운트, 타입

    public string m_ETCName;    // 딱지이름       
    private ShopTabData m_ShopTabData;
    /// <summary>
    /// Set only by SetETCData; a type outside Bomb, Shield and Nitro leaves its previous value in
    /// place.
    /// </summary>
    private ItemType m_ItemType;

    DateTime m_CreateTime;
    private TimeSpan m_TimeSpan;

    public bool m_Select = false;

    void Awake()
    {
        m_Sprite_New.enabled = false;
        m_Sprite_Select.enabled = false;

        m_Use_Object.SetActive(false);

        m_Select = false;
    }

    public void SetDeckInvenItem(DeckETCData p_Data)
    {
        m_ETCData = p_Data;
        DateTime.TryParse(m_ETCData.m_CreateTime, out m_CreateTime);

        UseAndNewCheck();

        SetETCData(m_ETCData.m_Type);
    }

    void UseAndNewCheck()
    {
        if (m_ETCData.m_Deck > 0)
        {
            m_Use_Object.SetActive(true);

            m_ETCData.m_DeckSelect = true;
        }
        else
        {
            m_Use_Object.SetActive(false);
            m_ETCData.m_DeckSelect = false;
        }

        // If parsing failed, m_CreateTime is DateTime.MinValue and the New marker stays hidden;
        // within one day of creation the marker is shown.
        m_TimeSpan = DateTime.Now - m_CreateTime;

        if (m_TimeSpan.TotalMilliseconds > TimeSpan.FromDays(1).TotalMilliseconds)
        {
            m_Sprite_New.enabled = false;
        }
        else
        {
            m_Sprite_New.enabled = true;
        }
    }

    void SetETCData(DeckETCType p_Type)
    {
        TableLoadManager l_TableLoadManager = DontDestroySingleton<TableLoadManager>.instance;

        // SingleOrDefault throws if Tab04 holds more than one entry with this ItemIndex, and
        // yields the default value when there is none.
        m_ShopTabData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == m_ETCData.m_Index).SingleOrDefault();

        switch (p_Type)
        {
            case DeckETCType.Bomb:
                m_Sprite_Content.spriteName = m_ShopTabData.IconImage;
                m_Label_Count.text = m_ETCData.m_Count.ToString();
                m_ItemType = ItemType.BOMB;
                break;
            case DeckETCType.Shield:
                m_Sprite_Content.spriteName = m_ShopTabData.IconImage;
                m_Label_Count.text = m_ETCData.m_Count.ToString();
                m_ItemType = ItemType.SHIELD;
                break;
            case DeckETCType.Nitro:
                m_Sprite_Content.spriteName = m_ShopTabData.IconImage;
                m_Label_Count.text = m_ETCData.m_Count.ToString();
                m_ItemType = ItemType.NITRO;
                break;
        }
    }

    public void OnDeckSelectButtonClick()
    {
        // An entry that is equipped and selected sends a clear, and one that is unequipped and
        // unselected sends an equip with the current battle deck type. Because m_DeckSelect is
        // flipped first, a repeat click before m_Deck updates sends nothing.
        if (m_ETCData.m_Deck > 0 &&
           m_ETCData.m_DeckSelect == true)
        {
            m_ETCData.m_DeckSelect = false;

            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear,
                new DeckClearSendPacket((int)m_ItemType, m_ETCData.m_ListSN), null);
        }
        else if (m_ETCData.m_Deck <= 0 &&
                  m_ETCData.m_DeckSelect == false)
        {
            m_ETCData.m_DeckSelect = true;

            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_equip,
                   new DeckEquipSendPacket((int)m_ItemType, m_ETCData.m_ListSN, (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType), null);
        }
    }

    public void OnInfoButtonClick()
    {
        // Reuses the shop tab entry found in SetETCData, so SetDeckInvenItem must have run first.
        NormalSingleton<UIPopupHelperInfo>.instance.SetETCInfo(m_ETCData, m_ShopTabData.IconImage);
    }
}
