/*
 * Shows the equipped wing in a deck slot. The same icon is drawn on every sprite in m_ItemSprites.
 * The wing is stored in UIDeck's wing equip array for the chosen deck, and DeckObjects places one
 * pooled wing object at each of its two wing points. Passing null clears the data, the icons, the
 * 3D wings and the array entry. A click sends a deck clear message while a wing is set.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class DeckWingInvenItem : DeckInventoryItem
{
    #region public
    /// <summary>
    /// Wing Item Sprite
    /// </summary>
    public UISprite[] m_ItemSprites;

    /// <summary>
    /// Wing Item ShadowSprite
    /// </summary>
    public UISprite[] m_ItemShadowSprites;

    /// <summary>
    /// Wing Item Data
    /// </summary>
    public DeckWingData m_DeckWingData;
    #endregion

    #region Unity Methods
    /// <summary>
    /// Called from the base class Awake; the empty name blanks every wing icon and turns every
    /// shadow on.
    /// </summary>
    protected override void _Awake()
    {
        SetItemSprites(string.Empty);
    }
    #endregion

    public override void ItemRefresh()
    {
        
    }

    #region public method
    /// <summary>
    /// Deck Wing Item 설정
    /// </summary>
    /// <param name="p_Data">User Wing Item</param>
    /// <param name="p_DeckIndex">장착할 Deck Index</param>
    public void SetDeckWingInvenItem(User_WingData p_Data, int p_DeckIndex = -1)
    {
        m_DeckIndex = p_DeckIndex;
        
        // The null branch clears both m_Data and m_Info, so OnSelectButtonClick then returns
        // early. ClearWingObject returns both 3D wings to their pool.
        if (p_Data is null)
        {
            m_DeckWingData.m_Data = null;
            m_DeckWingData.m_Info = null;
            
            SetItemSprites(string.Empty);
            NormalSingleton<UIDeck>.instance.m_DeckObjects.ClearWingObject();
            // p_DeckIndex counts from 1, so deck 1 clears array entry 0.
            NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipWingArr[p_DeckIndex - 1] = null;
            return;
        }
        
        m_DeckWingData.m_Data = p_Data;
        m_DeckWingData.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(p_Data.Index);
        
        NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipWingArr[p_DeckIndex - 1] = p_Data;

        // Wing 이미지
        if (m_DeckWingData.m_Info != null)
        {
            // The icon is the table PrefabName plus "_T", applied to all wing sprites at once.
            m_StrBuilder.Remove(0, m_StrBuilder.Length);
            m_StrBuilder.Append(m_DeckWingData.m_Info.PrefabName);
            m_StrBuilder.Append("_T");
            SetItemSprites(m_StrBuilder.ToString());      
        }
        
        // Wing 표시            
        NormalSingleton<UIDeck>.instance.m_DeckObjects.SetWingObject(m_DeckWingData.m_Info.PrefabName);
    }
    
    /// <summary>
    /// m_ItemSprites and m_ItemShadowSprites are paired by index, so the shadow array must be at
    /// least as long. A shadow is enabled only when the name is null or empty: "" turns all shadows
    /// on, while "Wing01_T" turns them off.
    /// </summary>
    private void SetItemSprites(string p_SpriteName = "")
    {
        for (int i = 0; i < m_ItemSprites.Length; i++)
        {
            m_ItemSprites[i].spriteName = p_SpriteName;
            m_ItemShadowSprites[i].enabled = string.IsNullOrEmpty(p_SpriteName);
        }
    }
    #endregion

    /// <summary>
    /// Deck Item Button Click 이벤트.
    /// </summary>
    public override void OnSelectButtonClick()
    {
        // No wing data means the slot is empty, so no message is sent.
        if (m_DeckWingData.m_Data == null)
        {
            return;
        }
        // The wing slot sends code 202 with the wing's ListSN.
        DeckClearSendPacket l_packet = new DeckClearSendPacket(202, m_DeckWingData.m_Data.ListSN);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear, l_packet, null);        
    }
}
