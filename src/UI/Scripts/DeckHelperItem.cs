/*
 * Fills one row of the helper deck list from a DeckHelperData and turns the row's clicks into
 * server messages. SetDeckHelperItem stores the data, then SetHelperData sets the background, item
 * sprite and type label, parses the creation time and runs UseAndNewCheck, which needs that parsed
 * time. The data's FreeType chooses between the event layout and the info layout.
 * OnDeckSelectButtonClick sends a clear or an equip message depending on Deck and DeckSelect, and
 * OnInfoButtonClick opens the info popup with the event type saved during setup.
 */
using UnityEngine;
using System;
using CYNOVIA.Common.Utils;

public class DeckHelperItem : DeckInvenItem
{
    public UILabel m_LabelType;
    public GameObject m_FreeButtonObject;
    public GameObject m_TrialVersionObject;

    DeckHelperData m_HelperData;

    public void SetDeckHelperItem(DeckHelperData p_Data)
    {
        m_HelperData = p_Data;

        SetHelperData();
    }

    void SetHelperData()
    {
        m_DeckSprite.spriteName = GallgDefine.GetClassDeckBGImg(m_HelperData.m_Info.Class);

        m_DeckItemSprite.spriteName = m_HelperData.m_Info.PrefabName;

        m_LabelType.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_HelperData.m_Info.TypeTextKey);

        // If parsing fails, m_CreateTime becomes DateTime.MinValue, so the elapsed time is huge
        // and the New sprite stays hidden.
        DateTime.TryParse(m_HelperData.m_Data.CreateTime, out m_CreateTime);

        UseAndNewCheck();

        m_EventType = (MachineEventType)m_HelperData.m_Data.FreeType;

        if (m_EventType == MachineEventType.Event)
        {
            m_FreeButtonObject.SetActive(true);
            m_DeckInfoButton.SetActive(false);
            m_TrialVersionObject.SetActive(true);

            m_DeckUpgradeLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Event_Buy");
        }
        else
        {
            m_TrialVersionObject.SetActive(false);
            m_FreeButtonObject.SetActive(false);
            m_DeckInfoButton.SetActive(true);

            m_DeckInfoLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Common_Info");
        }
    }

    void UseAndNewCheck()
    {
        // Deck above zero marks the helper as equipped, and DeckSelect is reset to match it on
        // every refresh.
        if (m_HelperData.m_Data.Deck > 0)
        {
            m_DeckUseObject.SetActive(true);

            m_HelperData.m_Data.DeckSelect = true;
        }
        else
        {
            m_DeckUseObject.SetActive(false);
            m_HelperData.m_Data.DeckSelect = false;
        }

        m_TimeSpan = DateTime.Now - m_CreateTime;

        // New shows only within one day of creation: 23 hours elapsed shows it, 25 hours hides it.
        if (m_TimeSpan.TotalMilliseconds > TimeSpan.FromDays(1).TotalMilliseconds)
        {
            m_DeckNewSprite.enabled = false;
        }
        else
        {
            m_DeckNewSprite.enabled = true;
        }
    }

    public override void OnDeckSelectButtonClick()
    {
        // This acts only when DeckSelect agrees with Deck. After a click flips DeckSelect, and
        // before Deck changes, a second click matches neither branch and sends nothing.
        if (m_HelperData.m_Data.Deck > 0 &&
           m_HelperData.m_Data.DeckSelect == true)
        {
            m_HelperData.m_Data.DeckSelect = false;

            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear,
                new DeckClearSendPacket((int)MachineType.HELPER, m_HelperData.m_Data.ListSN), null);
        }
        else if (m_HelperData.m_Data.Deck <= 0 &&
                  m_HelperData.m_Data.DeckSelect == false)
        {
            m_HelperData.m_Data.DeckSelect = true;

            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_equip,
                   new DeckEquipSendPacket((int)MachineType.HELPER, m_HelperData.m_Data.ListSN, (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType), null);
        }
    }

    public override void OnInfoButtonClick()
    {
        // m_EventType is set in SetHelperData, so SetDeckHelperItem must have run before this is
        // called.
        NormalSingleton<UIPopupHelperInfo>.instance.SetHelperInfo(m_HelperData, m_EventType);
    }

    public override void OnDeckEventItemBuyButtonClick()
    {

    }
}
