/*
 * Draws one wing row in the tuning list with its class background, image, bullet icon and level.
 * If RewardMaxLevel is above zero, the info object shows and the reward object hides; otherwise it
 * is the other way round. The same test sets m_MaxLevel for the info popup. The buttons select the
 * wing in UISynthesis, open its info with the upgrade row found while filling, or send a max level
 * reward request.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class UITuningWingItem : cUIScrollListBase //강화 기계 날개 리스트
{
    public UISprite m_DeckSprite;
    public UISprite m_DeckItemSprite;
    public UISprite m_BulletIconSprite;
    public GameObject m_InfoObject;
    public GameObject m_RewardObject;
    public UILabel m_LvNumLabel;

    private table_Card_Upgrade_Info m_CardUpgradeInfo;
    private DeckWingData m_DeckWingData;
    /// <summary>
    /// True when RewardMaxLevel is above zero, and handed to the wing info popup.
    /// </summary>
    private bool m_MaxLevel;

    //데이터 세팅
    public void SetTuningWingItem(DeckWingData p_Data)
    {
        m_DeckWingData = p_Data;
        SetUiData();
    }

    protected void SetUiData()
    {
        TextLocalizeManager _textizeManager = DontDestroySingleton<TextLocalizeManager>.instance;
        m_DeckSprite.spriteName = GallgDefine.GetClassDeckBGImg(m_DeckWingData.m_Info.Class);
        m_DeckItemSprite.spriteName = m_DeckWingData.m_Info.PrefabName;
        m_BulletIconSprite.spriteName = m_DeckWingData.m_Info.BulletIcon;

        if (m_DeckWingData.m_Data.RewardMaxLevel > 0)
        {
            m_MaxLevel = true;
            m_InfoObject.SetActive(true);
            m_RewardObject.SetActive(false);
        }
        else
        {
            m_MaxLevel = false;
            m_InfoObject.SetActive(false);
            m_RewardObject.SetActive(true);
        }
        // The upgrade row for CardType 102 at the wing's current Level, kept for
        // OnInfoButtonClick.
        m_CardUpgradeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>().get_object<table_Card_Upgrade_Info>(x => x.CardType == 102 && x.Level == m_DeckWingData.m_Data.Level);
        m_LvNumLabel.text = m_DeckWingData.m_Data.Level.ToString();
    }

    public void OnSelectButtonClick() //강화 기계 체크
    {
        // The selection goes to UISynthesis before the card sound plays.
        NormalSingleton<UISynthesis>.instance.SelectWingItem(m_DeckWingData);
        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ui_btn_card);
    }

    public void OnInfoButtonClick() //정보 버튼
    {
        NormalSingleton<UIPopupWingInfo>.instance.SetWingDataInfo(m_DeckWingData, m_CardUpgradeInfo, m_MaxLevel, MachineEventType.Normal);
    }

    public void OnDeckMaxLevelRewardButtonClick() //최대 레벨 보상 수령
    {
        // The request carries the wing's ListSN and the fixed value 202.
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_maxlevel_reward_send
            , new MaxLevelRewardRequestPacket(m_DeckWingData.m_Data.ListSN, 202), null);
    }
}
