/*
 * Shows one equipped helper in a deck slot. It keeps the user helper and its table row in
 * m_DeckHelperData, records the helper in UIDeck's helper equip array for the chosen deck, and
 * shows the matching 3D helper through UIDeck's DeckObjects. Passing null blanks the icon, returns
 * the 3D helper to its pool and clears the array entry. A click sends a deck clear message for the
 * helper's ListSN.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class DeckHelperInvenItem : DeckInventoryItem
{
    #region public
    /// <summary>
    /// Helper Item Sprite
    /// </summary>
    public UISprite m_ItemSprite;

    /// <summary>
    /// Helper Item ShadowSprite
    /// </summary>
    public UISprite m_ItemShadowSprite;

    /// <summary>
    /// Helper Item Data
    /// </summary>
    public DeckHelperData m_DeckHelperData;
    #endregion

    #region Unity methods
    /// <summary>
    /// Called from the base class Awake; the slot starts with an empty icon and its shadow showing.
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

    #region public method
    /// <summary>
    /// Helper Item 설정
    /// </summary>
    /// <param name="p_Data">User Helper Data</param>
    /// <param name="p_DeckIndex">장착할 Deck Index</param>
    public void SetDeckHelperInvenItem(User_HelperData p_Data, int p_DeckIndex = -1)
    {
        m_DeckIndex = p_DeckIndex;
        
        // The null branch sends the current 3D helper back to the helper pool and sets the equip
        // entry at p_DeckIndex - 1 to null. For example, deck 2 clears entry 1.
        if (p_Data is null)
        {
            m_ItemSprite.spriteName = string.Empty;
            m_ItemShadowSprite.enabled = true;
            
            NormalSingleton<UIDeck>.instance.m_DeckObjects.ClearHelperObject();
            NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipHelperArr[p_DeckIndex - 1] = null;
            return;
        }

        m_DeckHelperData.m_Data = p_Data;
        m_DeckHelperData.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>().get_object<table_Helper_Info>(p_Data.Index);
        
        // p_DeckIndex counts from 1, so the helper for deck 1 goes to entry 0.
        NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipHelperArr[p_DeckIndex - 1] = p_Data;

        // Helper 이미지
        if (m_DeckHelperData.m_Info != null)
        {
            // The icon name is the table PrefabName plus "_T", and the shadow is hidden. The
            // shared builder is emptied first.
            m_StrBuilder.Remove(0, m_StrBuilder.Length);
            m_StrBuilder.Append(m_DeckHelperData.m_Info.PrefabName);
            m_StrBuilder.Append("_T");
            m_ItemSprite.spriteName = m_StrBuilder.ToString();
            m_ItemShadowSprite.enabled = false;
        }
        
        // Helper 표시
        NormalSingleton<UIDeck>.instance.m_DeckObjects.SetHelperObject(m_DeckHelperData.m_Info.PrefabName);
    }
    #endregion

    /// <summary>
    /// Deck Item Button Click 이벤트.
    /// </summary>
    public override void OnSelectButtonClick()
    {
        // With no helper data there is nothing to clear, so no message is sent.
        if (m_DeckHelperData.m_Data == null)
        {
            return;
        }
        // This slot sends code 207 with the helper's ListSN.
        DeckClearSendPacket l_packet = new DeckClearSendPacket(207, m_DeckHelperData.m_Data.ListSN);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear, l_packet, null);
    }
}
