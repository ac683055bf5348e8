/*
 * Draws one ship row in the tuning list with its class background, image, bullet icon and level.
 * If RewardMaxLevel is above zero, the info object shows and the reward object hides; otherwise it
 * is the other way round. The same test sets m_MaxLevel for the info popup. The buttons select the
 * ship in UISynthesis, open its info with the upgrade row found while filling, or send a max level
 * reward request.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class UITuningShipItem : cUIScrollListBase //강화 기계 함선 리스트
{
    public UISprite m_DeckSprite;
    public UISprite m_DeckItemSprite;
    public UISprite m_BulletIconSprite;
    public UILabel m_LvNumLabel;

    public GameObject m_InfoObject;
    public GameObject m_RewardObject;

    private table_Card_Upgrade_Info m_CardUpgradeInfo;
    private DeckShipData m_DeckShipData;
    /// <summary>
    /// True when RewardMaxLevel is above zero, and handed to the info popup.
    /// </summary>
    private bool m_MaxLevel;

    public void SetTuningShipItem(DeckShipData p_Data)
    {
        m_DeckShipData = p_Data;
        SetUiData();
    }

    protected void SetUiData()
    {
        TextLocalizeManager _textizeManager = DontDestroySingleton<TextLocalizeManager>.instance;
        m_DeckSprite.spriteName = GallgDefine.GetClassDeckBGImg(m_DeckShipData.m_Info.Class);
        m_DeckItemSprite.spriteName = m_DeckShipData.m_Info.PrefabName;
        m_BulletIconSprite.spriteName = m_DeckShipData.m_Info.BulletIcon;
        m_LvNumLabel.text = m_DeckShipData.m_Data.Level.ToString();

        if(m_DeckShipData.m_Data.RewardMaxLevel > 0)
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

        // The upgrade row for CardType 101 at the current Level, kept for OnInfoButtonClick.
        m_CardUpgradeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>().get_object<table_Card_Upgrade_Info>(x => x.CardType == 101 && x.Level == m_DeckShipData.m_Data.Level);
    }

    public void OnSelectButtonClick() //강화 기계 체크
    {
        // The selection goes to UISynthesis before the card sound plays.
        NormalSingleton<UISynthesis>.instance.SelectShipItem(m_DeckShipData);
        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ui_btn_card);
    }

    public void OnInfoButtonClick() //정보 버튼
    {
        NormalSingleton<UIPopupMachineInfo>.instance.SetShipDataInfo(m_DeckShipData, m_CardUpgradeInfo, m_MaxLevel, MachineEventType.Normal);
    }

    public void OnDeckMaxLevelRewardButtonClick() //최대 레벨 보상 수령
    {
        // The request carries the ship's ListSN and the fixed value 201.
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_maxlevel_reward_send
            , new MaxLevelRewardRequestPacket(m_DeckShipData.m_Data.ListSN, 201), null);
    }
}
