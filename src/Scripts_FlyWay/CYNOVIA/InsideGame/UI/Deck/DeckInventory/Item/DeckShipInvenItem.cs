/*
 * Shows the equipped ship in a deck slot, records it in UIDeck's ship equip array, and asks
 * DeckObjects to show the 3D ship. DeckObjects skips re-spawning when the pooled ship already has
 * this PrefabName; otherwise it shows the preview button and updates its label. Passing null
 * clears the data, the icon and the 3D ship. A click clears the ship through a deck clear message,
 * except in the Deck_01 battle deck, where a notice popup is shown instead.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class DeckShipInvenItem : DeckInventoryItem
{
    #region public
    /// <summary>
    /// Ship Item Sprite
    /// </summary>
    public UISprite m_ItemSprite;

    /// <summary>
    /// Ship Item Shadow Sprite
    /// </summary>
    public UISprite m_ItemShadowSprite;

    /// <summary>
    /// Ship Item Data
    /// </summary>
    public DeckShipData m_DeckShipData;
    #endregion

    #region Unity Methods
    /// <summary>
    /// Called from the base class Awake; the icon starts empty with its shadow on.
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
    /// Ship Item 설정
    /// </summary>
    /// <param name="p_Data">User Ship Data</param>
    /// <param name="p_DeckIndex">장착할 Deck Index</param>
    public void SetDeckShipInvenItem(User_ShipData p_Data, int p_DeckIndex = -1)
    {
        m_DeckIndex = p_DeckIndex;
        
        // The null branch clears both m_Data and m_Info, so a later click returns early.
        // ClearShipObject also returns the 3D ship to its pool and hides the preview button.
        if (p_Data is null)
        {
            m_DeckShipData.m_Data = null;
            m_DeckShipData.m_Info = null;
            
            m_ItemSprite.spriteName = string.Empty;
            m_ItemShadowSprite.enabled = true;
            
            NormalSingleton<UIDeck>.instance.m_DeckObjects.ClearShipObject();
            // p_DeckIndex counts from 1, so deck 1 uses array entry 0.
            NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipShipArr[p_DeckIndex - 1] = null;
            return;
        }
        
        m_DeckShipData.m_Data = p_Data;
        // The ship table row is fetched by the user ship's Index; the icon below is only changed
        // when a row is found.
        m_DeckShipData.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(p_Data.Index);
        
        NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipShipArr[p_DeckIndex - 1] = p_Data;

        // Ship 이미지
        if (m_DeckShipData.m_Info != null)
        {
            // The icon is PrefabName plus "_T", and the shadow is hidden.
            m_StrBuilder.Remove(0, m_StrBuilder.Length);
            m_StrBuilder.Append(m_DeckShipData.m_Info.PrefabName);
            m_StrBuilder.Append("_T");
            m_ItemSprite.spriteName = m_StrBuilder.ToString();
            m_ItemShadowSprite.enabled = false;
        }            
        
        // Ship 표시
        NormalSingleton<UIDeck>.instance.m_DeckObjects.SetShipObject(m_DeckShipData);
    }
    #endregion
    
    #region Deck Item Method
    /// <summary>
    /// Deck Item Button Click 이벤트.
    /// </summary>
    public override void OnSelectButtonClick()
    {
        // With no ship set, there is nothing to clear.
        if (m_DeckShipData.m_Data == null)
        {
            return;
        }
        
        // 배틀 덱은 뉴비용 및 메인 스테이지를 위한 덱이기 때문에 변경을 막기 위함.
        if (NormalSingleton<UIDeck>.instance.m_BattleDeckType == UIDeck.UIBattleDeckType.Deck_01)
        {
            // For Deck_01, a one-button popup shows the localized notice title and message, and no
            // packet is sent.
            NormalSingleton<UIPopupInfo>.instance
                .SetPopupInfo(UIPopupInfo.PopupInfoType.Button1
                    , TextLocalizeManager.instance.GetLocalizeText("Popup_Title_Notice")
                    , TextLocalizeManager.instance.GetLocalizeText("Contents_Deck_Message02"));

            return;
        }        
        // The ship slot sends code 201 with the ship's ListSN.
        DeckClearSendPacket l_packet = new DeckClearSendPacket(201, m_DeckShipData.m_Data.ListSN);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear, l_packet, null);        
    }
    #endregion
}
