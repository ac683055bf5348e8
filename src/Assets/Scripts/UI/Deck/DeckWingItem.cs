/*
 * Fills one wing card in the deck list from a DeckWingData, the same way the ship card does for
 * ships. SetDeckWingItem stores the data and SetWingData draws sprites and labels, runs
 * UseAndNewCheck to sync the equip mark and DeckSelect from Deck, then picks the event, normal
 * max-level or normal below-max layout. That layout leaves m_MaxLevel and m_CardUpgradeInfo for
 * the info and upgrade handlers, which both open the wing info popup with them. Deck clicks send
 * equip or clear messages with the wing inventory type and toggle DeckSelect on the shared data.
 */
using System;
using UnityEngine;
using CYNOVIA.Common.Utils;

/// <summary>
/// 큰기계 리스트에 들어간 날개 데이터
/// </summary>
public class DeckWingItem : DeckInvenItem
{
    public UISprite m_DeckGaugeBarSprite;                               // 덱메뉴 카드게이지
    public UISprite m_BulletTypeSprite;                                 // 덱메뉴 탄종 이미지
    public UILabel m_LvNumLabel;                                        // 덱메뉴 카드업그레이드 레벨텍스트
    public UILabel m_GaugeCurLabel;                                     // 덱메뉴 게이지 현재 카드수 텍스트
    public UILabel m_GaugeMaxLabel;                                     // 덱메뉴 게이지 총 필요 카드수 텍스트
    public GameObject m_DeckUpgradeButton;                              // 덱메뉴 업그레이드 버튼 라벨
    public GameObject m_DeckMaxLevelRewardButton;                       // 덱메뉴 최대레벨보상 버튼

    /// <summary>
    /// Shared with the caller; DeckSelect on its m_Data is rewritten here during setup and in the
    /// deck click handler.
    /// </summary>
    private DeckWingData m_WingData;                                    // 날개데이터
    /// <summary>
    /// Looked up only on the normal below-max layout; the event and max-level layouts leave
    /// whatever an earlier setup stored, or null.
    /// </summary>
    private table_Card_Upgrade_Info m_CardUpgradeInfo;                  // 기계의 카드업그레이드 정보
    public GameObject m_MaxLevelObject;                                 // 최대레벨 오브젝트
    public GameObject m_GaugeObject;                                    // 비이벤트기계 카드게이지 오브젝트
    public GameObject m_TrialVersionObject;                             // 이벤트기계 체험판레이블 오브젝트
    private bool m_MaxLevel;                                            // 맥스레벨인지 체크

    /// <summary>
    /// 날개의 덱메뉴에 표시될 데이터 셋팅
    /// </summary>
    /// <param name="p_Data">날개데이터</param>
    public void SetDeckWingItem(DeckWingData p_Data)
    {
        m_WingData = p_Data;
        SetWingData();
    }

    /// <summary>
    /// 사전데이터 테이블과 인벤토리에서 받아온 날개 정보를 비교 셋팅
    /// </summary>
    private void SetWingData()
    {
        // Set true only by the max-level branch, so it is cleared first for each new wing.
        m_MaxLevel = false;

        m_DeckSprite.spriteName = GallgDefine.GetClassDeckBGImg(m_WingData.m_Info.Class);
        m_DeckItemSprite.spriteName = m_WingData.m_Info.PrefabName;
        m_BulletTypeSprite.spriteName = m_WingData.m_Info.BulletIcon;

        m_LvNumLabel.text = m_WingData.m_Data.Level.ToString();
        m_GaugeCurLabel.text = m_WingData.m_Data.Count.ToString();
    
        // A failed parse leaves m_CreateTime at DateTime.MinValue, which makes the age huge and
        // hides the NEW mark.
        DateTime.TryParse(m_WingData.m_Data.CreateTime, out m_CreateTime);

        UseAndNewCheck();

        // Only the Event value takes the trial layout; any other FreeType value is drawn as a
        // normal wing.
        m_EventType = (MachineEventType)m_WingData.m_Data.FreeType;

        // Event wings hide the gauge, info and reward buttons, show the max-level object and
        // relabel the upgrade button with Event_Buy.
        if (m_EventType == MachineEventType.Event)
        {
            // 이벤트 기계
            m_TrialVersionObject.SetActive(true);
            m_DeckInfoButton.SetActive(false);
            m_DeckMaxLevelRewardButton.SetActive(false);
            m_MaxLevelObject.SetActive(true);
            m_GaugeObject.SetActive(false);
            m_DeckUpgradeButton.SetActive(true);
            m_DeckUpgradeLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Event_Buy");
        }
        else
        {
            // 일반 기계
            m_TrialVersionObject.SetActive(false);
            m_DeckInfoLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Common_Info");
            m_DeckUpgradeLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Common_Upgrade");
            // At or past MaxLevel the gauge is replaced by the max-level object and the method
            // returns before the upgrade row lookup.
            if (m_WingData.m_Data.Level >= m_WingData.m_Info.MaxLevel)
            {
                m_DeckUpgradeButton.SetActive(false);

                // A positive RewardMaxLevel shows the info button, otherwise the reward button;
                // exactly one of the two is active.
                if (m_WingData.m_Data.RewardMaxLevel > 0)
                {
                    m_DeckInfoButton.SetActive(true);
                    m_DeckMaxLevelRewardButton.SetActive(false);
                }
                else
                {
                    m_DeckInfoButton.SetActive(false);
                    m_DeckMaxLevelRewardButton.SetActive(true);
                }
                m_MaxLevelObject.SetActive(true);
                m_GaugeObject.SetActive(false);
                m_MaxLevel = true;
                return;
            }
            m_MaxLevelObject.SetActive(false);
            m_GaugeObject.SetActive(true);
            m_DeckMaxLevelRewardButton.SetActive(false);
            // Buff-class wings read DECOWING upgrade rows and other classes WING rows, matched on
            // that card type and the current level.
            int t_CardType = m_WingData.m_Info.Class == (int)eClass.CLA_BUFF_SHIP ? (int)eCardType.CT_DECOWING : (int)eCardType.CT_WING;
            m_CardUpgradeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>().get_object<table_Card_Upgrade_Info>(x => x.CardType == t_CardType && x.Level == m_WingData.m_Data.Level);
            m_GaugeMaxLabel.text = m_CardUpgradeInfo.CardNum.ToString();
            // Fill is owned cards over cards needed, e.g. 4 of 8 gives 0.5.
            m_DeckGaugeBarSprite.fillAmount = (float)m_WingData.m_Data.Count / (float)m_CardUpgradeInfo.CardNum;

            // Reaching the required count swaps the info button for the upgrade button; one card
            // short keeps the info button.
            if (m_WingData.m_Data.Count >= m_CardUpgradeInfo.CardNum)
            {
                m_DeckUpgradeButton.SetActive(true);
                m_DeckInfoButton.SetActive(false);
            }
            else
            {
                m_DeckUpgradeButton.SetActive(false);
                m_DeckInfoButton.SetActive(true);
            }   
        }
        
    }

    /// <summary>
    /// 덱날개 장착여부와 NEW표시 체크函數
    /// </summary>
    private void UseAndNewCheck()
    {
        // DeckSelect is rebuilt from Deck on each setup, which undoes any pending toggle left by
        // an earlier click.
        if (m_WingData.m_Data.Deck > 0)
        {
            m_DeckUseObject.SetActive(true);
            m_WingData.m_Data.DeckSelect = true;
        }
        else
        {
            m_DeckUseObject.SetActive(false);
            m_WingData.m_Data.DeckSelect = false;
        }

        // NEW shows while the wing is at most one day old; the comparison is strict, so exactly
        // one day still counts.
        m_TimeSpan = DateTime.Now - m_CreateTime;
        if (m_TimeSpan.TotalMilliseconds > TimeSpan.FromDays(1).TotalMilliseconds)
        {
            m_DeckNewSprite.enabled = false;
        }
        else
        {
            m_DeckNewSprite.enabled = true;
        }
    }

    /// <summary>
    /// 날개버튼 클릭
    /// </summary>
    public override void OnDeckSelectButtonClick()
    {
        // 덱장착 취소
        if (m_WingData.m_Data.Deck > 0 && m_WingData.m_Data.DeckSelect)
        {
            // Unlike the ship card there is no Deck_01 check, so any equipped wing can be cleared;
            // DeckSelect is flipped first, so a repeat click before the next setup matches neither
            // branch.
            m_WingData.m_Data.DeckSelect = false;
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_clear, new DeckClearSendPacket((int)eInventoryType.CARD_WING, m_WingData.m_Data.ListSN));
        }
        // 덱장착
        else if (m_WingData.m_Data.Deck <= 0 && !m_WingData.m_Data.DeckSelect)
        {
            // Equipping needs Deck at zero or less and DeckSelect false, and targets the battle
            // deck type the deck screen currently shows.
            m_WingData.m_Data.DeckSelect = true;
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_deck_equip, new DeckEquipSendPacket((int)eInventoryType.CARD_WING, m_WingData.m_Data.ListSN, (int)NormalSingleton<UIDeck>.instance.m_BattleDeckType));
        }
    }

    /// <summary>
    /// 정보버튼 클릭
    /// </summary>
    public override void OnInfoButtonClick()
    {
        // The info and upgrade buttons both open the wing info popup with the same four values.
        NormalSingleton<UIPopupWingInfo>.instance.SetWingDataInfo(m_WingData, m_CardUpgradeInfo, m_MaxLevel, m_EventType);
    }

    /// <summary>
    /// 정보버튼 업그레이드 클릭
    /// </summary>
    public override void OnDeckUpgradeButtonClick()
    {
        NormalSingleton<UIPopupWingInfo>.instance.SetWingDataInfo(m_WingData, m_CardUpgradeInfo, m_MaxLevel, m_EventType);
    }

    /// <summary>
    /// 최대레벨 보상버튼 클릭
    /// </summary>
    public override void OnDeckMaxLevelRewardButtonClick()
    {
        // Asks for the max-level reward of this wing by ListSN with the wing inventory type.
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_maxlevel_reward_send, new MaxLevelRewardRequestPacket(m_WingData.m_Data.ListSN, (int)eInventoryType.CARD_WING));
    }

    public override void OnDeckEventItemBuyButtonClick()
    {

    }
}
