/*
 * Shows one equipped nitro in a deck slot and mirrors it into UIDeck's nitro equip array.
 * SetDeckNitroInvenItem copies the user nitro's ListSN, Index and Count into m_DeckNitroData, adds
 * name and text data from the nitro table, stores the user nitro at the deck's entry, and sets a
 * shop icon. Given null, it zeroes the data and clears the entry instead. A click sends a deck
 * clear message only while m_Index is not 0.
 */
using System.Linq;
using CYNOVIA.Common.Utils;
using UnityEngine;

public class DeckNitroInvenItem : DeckInventoryItem
{
    #region public
    /// <summary>
    /// Nitro Item Sprite
    /// </summary>
    public UISprite m_ItemSprite;

    /// <summary>
    /// Nitro Item Shadow Sprite
    /// </summary>
    public UISprite m_ItemShadowSprite;

    /// <summary>
    /// Nitro Item Data
    /// </summary>
    public DeckETCData m_DeckNitroData = new DeckETCData();
    #endregion

    /// <summary>
    /// Called from the base class Awake; the icon starts blank with its shadow on.
    /// </summary>
    protected override void _Awake()
    {
        m_ItemSprite.spriteName = string.Empty;
        m_ItemShadowSprite.enabled = true;
    }
    
    public override void ItemRefresh()
    {
        
    }

    /// <summary>
    /// Nitro Item 설정
    /// </summary>
    /// <param name="p_Data">User Nitro Data</param>
    /// <param name="p_DeckIndex">장착할 Deck Index</param>
    public void SetDeckNitroInvenItem(User_NitroData p_Data, int p_DeckIndex = -1)
    {
        m_DeckIndex = p_DeckIndex;
        
        // The null branch resets the slot: m_Index becomes 0, which makes OnSelectButtonClick
        // return early, and the shadow replaces the icon.
        if (p_Data is null)
        {
            m_ItemSprite.spriteName = string.Empty;
            m_ItemShadowSprite.enabled = true;
            
            m_DeckNitroData.m_ListSN = 0;
            m_DeckNitroData.m_Index = 0;
            m_DeckNitroData.m_Count = 0;
            m_DeckNitroData.m_Name = string.Empty;
            m_DeckNitroData.m_NameTextKey = string.Empty;
            m_DeckNitroData.m_ClassTextKey = string.Empty;
            m_DeckNitroData.m_TypeTextKey = string.Empty;
            m_DeckNitroData.m_ContentsTextKey = string.Empty;
            
            // p_DeckIndex counts from 1, so deck 1 clears array entry 0.
            NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipNitroArr[p_DeckIndex - 1] = null;
            return;
        }
        
        m_DeckNitroData.m_Type = DeckETCType.Nitro;
        m_DeckNitroData.m_ListSN = p_Data.ListSN;
        m_DeckNitroData.m_Index = p_Data.Index;
        m_DeckNitroData.m_Count = p_Data.Count;
        
        // The nitro table row is found by the user nitro's Index.
        table_Nitro_Info nitro_info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Nitro>().get_object<table_Nitro_Info>(p_Data.Index);
        // The name comes from the table's Name column, whereas the bomb and shield slots use
        // PrefabName.
        m_DeckNitroData.m_Name = nitro_info.Name;
        m_DeckNitroData.m_NameTextKey = nitro_info.NameTextKey;
        m_DeckNitroData.m_ClassTextKey = nitro_info.ClassTextKey;
        m_DeckNitroData.m_TypeTextKey = nitro_info.TypeTextKey;
        // This field receives the localized contents text, not the key.
        m_DeckNitroData.m_ContentsTextKey = TextLocalizeManager.instance.GetLocalizeText(nitro_info.ContentsTextKey);
        
        // The user nitro is recorded for the deck before its icon is resolved.
        NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipNitroArr[p_DeckIndex - 1] = p_Data;
        
        // UI Deck의 Inventory.Item 아이템의 image.
        // User Item Index와 User Item Sprite 연결이 되고 있다고 가정.        
        ShopTabData info = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == m_DeckNitroData.m_Index).SingleOrDefault();

        // SingleOrDefault accepts at most one Tab04 entry with this ItemIndex; a second match
        // throws. The icon is the IconImage name plus "_T": for example, "Nitro01" gives
        // "Nitro01_T".
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.Append(info.IconImage);
        m_StrBuilder.Append("_T");
        m_ItemSprite.spriteName = m_StrBuilder.ToString();
        m_ItemShadowSprite.enabled = false;
    }

    #region Deck Item Method
    /// <summary>
    /// Deck Item Button Click 이벤트.
    /// </summary>
    public override void OnSelectButtonClick()
    {
        // m_Index 0 means no nitro is set, so there is nothing to clear.
        if (m_DeckNitroData.m_Index == 0)
        {
            return;
        }
        // The nitro slot sends code 208 together with its ListSN.
        DeckClearSendPacket l_packet = new DeckClearSendPacket(208, m_DeckNitroData.m_ListSN);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear, l_packet, null);        
    }
    #endregion
}
