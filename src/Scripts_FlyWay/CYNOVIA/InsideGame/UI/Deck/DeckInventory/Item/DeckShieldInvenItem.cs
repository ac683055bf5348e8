/*
 * Shows one equipped shield in a deck slot and keeps UIDeck's shield equip array in step.
 * SetDeckShieldInvenItem fills m_DeckShieldData from the user shield and the shield table, places
 * the user shield at the deck's array entry and shows a shop icon. Given null, it blanks the slot,
 * zeroes the data and clears the entry. OnSelectButtonClick sends a deck clear message with the
 * stored ListSN, and does nothing while the slot is empty.
 */
using System.Linq;
using CYNOVIA.Common.Utils;
using UnityEngine;

public class DeckShieldInvenItem : DeckInventoryItem
{
    #region public
    /// <summary>
    /// Shield Item Sprite
    /// </summary>
    public UISprite m_ItemSprite;

    /// <summary>
    /// Shield Item Shadow Sprite
    /// </summary>
    public UISprite m_ItemShadowSprite;

    /// <summary>
    /// Shield Item Data
    /// </summary>
    public DeckETCData m_DeckShieldData = new DeckETCData();
    #endregion
    
    /// <summary>
    /// Called from the base class Awake, so an unset slot shows no icon and its shadow.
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
    /// Shield Item 설정
    /// </summary>
    /// <param name="p_Data">User Shield Data</param>
    /// <param name="p_DeckIndex">장착할 Deck Index</param>
    public void SetDeckShieldInvenItem(User_SheildData p_Data, int p_DeckIndex = -1)
    {
        m_DeckIndex = p_DeckIndex;
        
        // The null branch zeroes m_Index, which is the value the click handler tests to skip
        // sending, and sets the equip entry to null.
        if (p_Data is null)
        {
            m_ItemSprite.spriteName = string.Empty;
            m_ItemShadowSprite.enabled = true;
            
            m_DeckShieldData.m_ListSN = 0;
            m_DeckShieldData.m_Index = 0;
            m_DeckShieldData.m_Count = 0;
            m_DeckShieldData.m_Name = string.Empty;
            m_DeckShieldData.m_NameTextKey = string.Empty;
            m_DeckShieldData.m_ClassTextKey = string.Empty;
            m_DeckShieldData.m_TypeTextKey = string.Empty;
            m_DeckShieldData.m_ContentsTextKey = string.Empty;
            
            // p_DeckIndex counts from 1; deck 3, for example, clears entry 2.
            NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipShieldArr[p_DeckIndex - 1] = null;
            return;
        }
        
        m_DeckShieldData.m_Type = DeckETCType.Shield;
        m_DeckShieldData.m_ListSN = p_Data.ListSN;
        m_DeckShieldData.m_Index = p_Data.Index;
        m_DeckShieldData.m_Count = p_Data.Count;
        
        // The shield table row is looked up by Index, and its PrefabName becomes m_Name.
        table_Shield_Info shield_info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Shield>().get_object<table_Shield_Info>(p_Data.Index);
        m_DeckShieldData.m_Name = shield_info.PrefabName;
        m_DeckShieldData.m_NameTextKey = shield_info.NameTextKey;
        m_DeckShieldData.m_ClassTextKey = shield_info.ClassTextKey;
        m_DeckShieldData.m_TypeTextKey = shield_info.TypeTextKey;
        // Only this field holds localized text; the other text fields keep raw keys.
        m_DeckShieldData.m_ContentsTextKey = TextLocalizeManager.instance.GetLocalizeText(shield_info.ContentsTextKey);
        
        // The user shield is stored for the deck before the shop icon lookup runs.
        NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipShieldArr[p_DeckIndex - 1] = p_Data;

        // UI Deck의 Inventory.Item 아이템의 image.
        // User Item Index와 User Item Sprite 연결이 되고 있다고 가정.        
        ShopTabData info = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == m_DeckShieldData.m_Index).SingleOrDefault();

        // SingleOrDefault allows only one Tab04 entry with this ItemIndex; two throw. The shared
        // builder is cleared, then "_T" is appended to the icon name: for example, "Shield01"
        // gives "Shield01_T". The shadow is then hidden.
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
        // m_Index 0 is left by the null branch, so an empty slot sends nothing.
        if (m_DeckShieldData.m_Index == 0)
        {
            return;
        }
        
        // The shield slot sends code 205 with the shield's ListSN.
        DeckClearSendPacket l_packet = new DeckClearSendPacket(205, m_DeckShieldData.m_ListSN);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear, l_packet, null);          
    }
    #endregion
}
