/*
 * Shows one equipped bomb in a deck slot and keeps UIDeck's bomb equip array in step with it.
 * SetDeckBombInvenItem either fills m_DeckBombData from the user bomb and the bomb table, stores
 * the user bomb in the array entry for the chosen deck and loads a shop icon, or, when given null,
 * blanks the slot. A later click sends a deck clear message with the stored ListSN, but only while
 * a bomb is set.
 */
using System.Linq;
using CYNOVIA.Common.Utils;
using UnityEngine;

public class DeckBombInvenItem : DeckInventoryItem
{   
    #region public
    /// <summary>
    /// Bomb Item Sprite
    /// </summary>
    public UISprite m_ItemSprite;
    
    /// <summary>
    /// Bomb Item Shadow Sprite
    /// </summary>
    public UISprite m_ItemShadowSprite;
    
    /// <summary>
    /// Bomb Item Data
    /// </summary>
    public DeckETCData m_DeckBombData = new DeckETCData();
    #endregion
    
    #region Unity Methods
    /// <summary>
    /// Called from the base class Awake, so the slot shows the empty look (no sprite name, shadow
    /// on) until data is set.
    /// </summary>
    protected override void _Awake()
    {
        m_ItemSprite.spriteName = string.Empty;
        m_ItemShadowSprite.enabled = true;
    }
    #endregion
    
    public override void ItemRefresh()
    {
        
    }

    /// <summary>
    /// Bomb Item 설정
    /// </summary>
    /// <param name="p_Data">User Bomb Data</param>
    /// <param name="p_DeckIndex">장착할 Deck Index</param>
    public void SetDeckBombInvenItem(User_BombData p_Data, int p_DeckIndex = -1)
    {
        m_DeckIndex = p_DeckIndex;
        
        // The null branch empties the slot. m_Index is set to 0, which is what makes
        // OnSelectButtonClick return without sending anything, and the equip array entry is set to
        // null.
        if (p_Data is null)
        {
            m_ItemSprite.spriteName = string.Empty;
            m_ItemShadowSprite.enabled = true;
            
            m_DeckBombData.m_ListSN = 0;
            m_DeckBombData.m_Index = 0;
            m_DeckBombData.m_Count = 0;
            m_DeckBombData.m_Name = string.Empty;
            m_DeckBombData.m_NameTextKey = string.Empty;
            m_DeckBombData.m_ClassTextKey = string.Empty;
            m_DeckBombData.m_TypeTextKey = string.Empty;
            m_DeckBombData.m_ContentsTextKey = string.Empty;
            
            // p_DeckIndex counts from 1, so deck 1 writes array entry 0.
            NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipBombArr[p_DeckIndex - 1] = null;
            return;
        }
        
        m_DeckBombData.m_Type = DeckETCType.Bomb;
        m_DeckBombData.m_ListSN = p_Data.ListSN;
        m_DeckBombData.m_Index = p_Data.Index;
        m_DeckBombData.m_Count = p_Data.Count;
        
        // The table row is looked up by the user bomb's Index; the row's PrefabName becomes
        // m_Name.
        table_Bomb_Info bomb_info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bomb>().get_object<table_Bomb_Info>(p_Data.Index);
        m_DeckBombData.m_Name = bomb_info.PrefabName;
        m_DeckBombData.m_NameTextKey = bomb_info.NameTextKey;
        m_DeckBombData.m_ClassTextKey = bomb_info.ClassTextKey;
        m_DeckBombData.m_TypeTextKey = bomb_info.TypeTextKey;
        // Unlike the other text keys, this field receives the localized text itself, not the key.
        m_DeckBombData.m_ContentsTextKey = TextLocalizeManager.instance.GetLocalizeText(bomb_info.ContentsTextKey);
        
        // The equip entry is written before the icon lookup below runs.
        NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipBombArr[p_DeckIndex - 1] = p_Data;

        // UI Deck의 Inventory.Item 아이템의 image.
        // User Item Index와 User Item Sprite 연결이 되고 있다고 가정.        
        ShopTabData info = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == m_DeckBombData.m_Index).SingleOrDefault();

        // SingleOrDefault allows at most one Tab04 entry with this ItemIndex; two matches throw.
        // The builder is reused between calls, so it is emptied first. The sprite name is the icon
        // name plus "_T": for example, IconImage "Bomb01" gives "Bomb01_T", and the shadow is
        // hidden.
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.Append(info.IconImage);
        m_StrBuilder.Append("_T");
        m_ItemSprite.spriteName = m_StrBuilder.ToString();
        m_ItemShadowSprite.enabled = false;
    }

    /// <summary>
    /// Deck Item Button Click 이벤트.
    /// </summary>
    public override void OnSelectButtonClick()
    {
        // An m_Index of 0 marks an empty slot, as left by the null branch of SetDeckBombInvenItem.
        if (m_DeckBombData.m_Index == 0)
        {
            return;
        }
        // This slot always sends code 206 with the bomb's ListSN. The shield, ship, wing, helper
        // and nitro slots send 205, 201, 202, 207 and 208.
        DeckClearSendPacket l_packet = new DeckClearSendPacket(206, m_DeckBombData.m_ListSN);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear, l_packet, null);
    }
}
