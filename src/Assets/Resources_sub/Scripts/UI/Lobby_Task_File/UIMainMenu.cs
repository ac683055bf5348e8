/*
 * Runs the lobby's main menu tabs and the numbered badge shown on each tab when something is
 * claimable. Toggle callbacks record the selected tab, and each refresh method recomputes a count
 * from the user data held by data_manager and from loaded tables. Counts are written into badge
 * arrays indexed by MainMenuType; the Deck, Rank and Mission refreshes also push per-section flags
 * into UIDeck, UIRank and UIMission. Start refreshes the deck, battle-box and shop badges,
 * requests mission and ranking loads through MessageManager, and then runs the tutorial check.
 * While the object is alive it listens for messages that show or hide a loading indicator and a
 * no-network panel.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;


using System;


using System.Collections.Generic;

using ax.util;

public class UIMainMenu : UiBaseObject<UIMainMenu>
{
    /// <summary>
    /// Member order matters: OnChangedToggle casts a toggle's array position to this type, and the
    /// toggle, badge object and label arrays are indexed by it, so the inspector arrays must follow
    /// this order.
    /// </summary>
    public enum MainMenuType
    {
        Shop,
        Synthesis,
        Deck,
        Battle,
        Rank,
        Mission,
    };
    public MainMenuType m_MainMenuType = MainMenuType.Battle;
    public UISprite[] m_MainMenuToggleSpriteArr;
    public ToggleObject[] m_MainMenuToggleArr;

    public GameObject   m_loadingObject;
    public GameObject   m_NetworkNotConnectObject;

    /// <summary>
    /// Parallel to m_BadgeLabelArr and indexed by (int)MainMenuType; a badge object is shown only
    /// when its count is above zero.
    /// </summary>
    public GameObject[] m_BadgeObjectArr;
    public UILabel[]    m_BadgeLabelArr;
    public UISprite     m_DeckBadgeSprite;

    public GameObject[] m_MenuObjects;

    /// <summary>
    /// Scratch counter shared by the battle-box and mission refreshes; each of them resets it
    /// before counting.
    /// </summary>
    private int         m_TempBadgeCount = 0;

    private List<User_ShipData> m_UserShipList;
    private List<User_WingData> m_UserWingList;

    private table_Ship_Info m_ShipInfo;
    private table_Wing_Info m_WingInfo;
    private table_Card_Upgrade_Info m_Card_UpGrade_Info;

    private TableLoadManager m_TableLoadManager;

    private int m_DeckShipBadgeCount = 0;
    private int m_DeckWingBadgeCount = 0;
    private int m_MyGold = 0;
    /// <summary>
    /// Set when a non-free ship or wing has reached max level without collecting its max-level
    /// reward; it skips the upgrade-affordability scan and turns the deck badge blue instead of
    /// red.
    /// </summary>
    private bool m_DeckMaxReward = false;

    private int m_BoxCount = 0;
    private int m_BoxOpenCount = 0;
    private table_RewardBox_Battle_Info m_RewardBoxInfo;

    /// <summary>
    /// Start sets this to true and holds back the second ranking request until it turns false.
    /// </summary>
    [HideInInspector]
    public bool   m_InitRankBadge = true;
    private RankingListPacket[] m_RankListArr;
    private int   m_RankStoryModeBadgeCount = 0;
    private int   m_RankBossModeBadgeCount = 0;

    /// <summary>
    /// One flag per mission period, indexed by the MissionType value modulo 601, handed to
    /// UIMission for its per-period badges.
    /// </summary>
    private int[] m_MissionBadgeArr = new int[3];
    private User_MissionData m_UserMissionData;


    /// <summary>
    /// Forces vsync, starts the lobby music and registers the message receivers before Start runs.
    /// </summary>
    protected override void __Awake()
    {
        QualitySettings.vSyncCount = 1;
        DontDestroySingleton<GalaxySoundManager>.instance.PlayLoopMusic(MusicName.bg_lobby);
        Init();
    }

    void Start()
    {
        UIDeckBadgeCountRefresh();
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_mission_list_load, new mm_axf_MissionLoad(0/*daily*/));
        UIBattleBoxBadgeCountRefresh();

        m_InitRankBadge = true;
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_rankload, new mm_axf_Ranking(1102, 1));
        // The condition delegate reports true once m_InitRankBadge is false, so the second ranking
        // request follows the first load instead of running alongside it.
        AXDontDestroyObject<CoroutineHelper>.instance.wait_event(()=>
            {
                if (false == this.m_InitRankBadge)
                    return true;
                return false;
            }, ()=>
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_rankload, new mm_axf_Ranking(1101, 1));
            }
        );

        // The shop badge is either 1 or hidden, depending on the data_manager flag.
        UIShopBadgeCountRefresh(DontDestroySingleton<data_manager>.instance.m_ShopDataInit);

        // When the lobby should open on the planet page, the planet view is set up and every menu
        // object, plus this menu's own root, is hidden.
        if (DontDestroySingleton<data_manager>.instance.m_LobbyPageType == LobbyPageType.Planet_Page)
        {
            NormalSingleton<UIPlanet>.instance.SetPlanet();
            for (int i = 0; i < m_MenuObjects.Length; i++)
            {
                m_MenuObjects[i].SetActive(false);
            }
            m_GO.SetActive(false);
        }

        TutorialCheck();
    }

    /// <summary>
    /// Receivers are removed here so MessageManager does not call back into a destroyed menu.
    /// </summary>
    protected override void __Destroy()
    {
        base.__Destroy();
        release_message_manager();
    }

    public override void Init()
    {
        base.Init();
        init_message_manager();
    }

    public override void Reflash()
    {
        base.Reflash();
    }

    public override Vector3 GetTutorialPos()
    {
        return new Vector3(-137.7002f, -571f, 0);
    }

    /// <summary>
    /// The highlight size comes from the toggle sprite at index 1.
    /// </summary>
    public override Vector2 GetTutorialUiSize()
    {
        return m_MainMenuToggleSpriteArr[1].localSize;
    }

    public override System.Action GetTutorialAction()
    {
        // The tutorial step switches to the Deck tab, then re-runs TutorialCheck to send the next
        // tutorial message.
        return () =>
        {
            ForceChangeMainMenu(MainMenuType.Deck);
            TutorialCheck();
        };
    }

    private void init_message_manager()
    {
        DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum,
            e_message_manager.e_message_inside_game_loadindicator_use, e_message_manager.e_message_inside_game_loadindicator_notuse,
                e_message_manager.e_message_inside_game_network_notconnect_use, e_message_manager.e_message_inside_game_network_notconnect_notuse);
    }

    private void release_message_manager()
    {
        // Deregistration is done only while the manager reports itself alive.
        if (NormalSingleton<MessageManager>.isAlive)
            DontDestroySingleton<MessageManager>.instance.RemoveAllReceiver(MessageHandler_enum);
    }
    private void MessageHandler_enum(e_message_manager message, object obj)
    {
        switch (message)
        {
            case e_message_manager.e_message_inside_game_loadindicator_use:
                LoadingIndicatorActive(true);
                break;
            case e_message_manager.e_message_inside_game_loadindicator_notuse:
                LoadingIndicatorActive(false);
                break;
            case e_message_manager.e_message_inside_game_network_notconnect_use:
                NetworkNotConnectActive(true);
                break;
            case e_message_manager.e_message_inside_game_network_notconnect_notuse:
                NetworkNotConnectActive(false);
                break;
        }
    }

    /// <summary>
    /// On Android, holding Escape opens the quit confirmation if it is not already showing; its
    /// confirm action quits the application and its cancel action is null.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                if (false == NormalSingleton<UIPopupNotice>.instance.m_GO.activeSelf || false == NormalSingleton<UIPopupHelp>.instance.m_GO.activeSelf)
                {
                    if (false == NormalSingleton<UIPopupQuit>.instance.m_GO.activeSelf)
                    {
                        NormalSingleton<UIPopupQuit>.instance.SetPopupQuit(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Gameover_Exit"),
                                                                           DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Exit"),
                            () =>
                            {
                                Application.Quit();
                            },
                            null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every toggle change lands here; the early return drops the toggle being switched off, so
    /// only the newly selected tab is handled. For example, the toggle at index 4 sets
    /// m_MainMenuType to Rank.
    /// </summary>
    public void OnChangedToggle()
    {
        UIToggle toggle = UIToggle.current;

        if (false == toggle.value)
            return;

        for (int i = 0; i < m_MainMenuToggleArr.Length; i++)
        {
            if (m_MainMenuToggleArr[i].m_Toggle == toggle)
            {
                m_MainMenuToggleArr[i].ToggleReflashObject();

                m_MainMenuType = (MainMenuType)i;
            }
        }
    }
    /// <summary>
    /// Selects a tab from code by turning on the toggle at the enum's index.
    /// </summary>
    public void ForceChangeMainMenu(MainMenuType p_Type)
    {
        m_MainMenuToggleArr[(int)p_Type].m_Toggle.value = true;
    }

    public void UIShopBadgeCountRefresh(bool p_Badge = false)
    {
        SetBadgeObject(MainMenuType.Shop, (p_Badge) ? 1 : 0);
    }

    /// <summary>
    /// Counts deck items in two phases. First, any ship or wing at or above its table max level
    /// that is not free (FreeType 0 or less) and has RewardMaxLevel 0 or less is counted and sets
    /// m_DeckMaxReward. Only if no item matched, the second phase counts items below max level
    /// whose card Count reaches the upgrade row's CardNum and whose price the player's gold
    /// exceeds. Per-type flags go to UIDeck and the sum goes to the Deck badge.
    /// </summary>
    public void UIDeckBadgeCountRefresh()
    {
        // Counters are reset first because they are fields and would otherwise accumulate across
        // refreshes.
        m_DeckShipBadgeCount = 0;
        m_DeckWingBadgeCount = 0;
        m_DeckMaxReward = false;

        m_TableLoadManager = DontDestroySingleton<TableLoadManager>.instance;

        m_MyGold = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Gold;
        m_UserShipList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList;
        for (int i = 0; i < m_UserShipList.Count; i++)
        {
            m_ShipInfo = m_TableLoadManager.get_table<table_Ship>().get_object<table_Ship_Info>(m_UserShipList[i].Index);

            if (m_UserShipList[i].Level >= m_ShipInfo.MaxLevel)
            {
                if (m_UserShipList[i].FreeType > 0)
                    continue;

                if (m_UserShipList[i].RewardMaxLevel <= 0)
                {
                    if (false == m_DeckMaxReward)
                        m_DeckMaxReward = true;
                    m_DeckShipBadgeCount++;
                }
            }
        }

        m_UserWingList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList;
        for (int i = 0; i < m_UserWingList.Count; i++)
        {
            m_WingInfo = m_TableLoadManager.get_table<table_Wing>().get_object<table_Wing_Info>(m_UserWingList[i].Index);

            if (m_UserWingList[i].Level >= m_WingInfo.MaxLevel)
            {
                if (m_UserWingList[i].FreeType > 0)
                    continue;

                if (m_UserWingList[i].RewardMaxLevel <= 0)
                {
                    if (false == m_DeckMaxReward)
                        m_DeckMaxReward = true;
                    m_DeckWingBadgeCount++;
                }
            }
        }

        if (false == m_DeckMaxReward)
        {
            for (int i = 0; i < m_UserShipList.Count; i++)
            {
                m_ShipInfo = m_TableLoadManager.get_table<table_Ship>().get_object<table_Ship_Info>(m_UserShipList[i].Index);

                if (m_UserShipList[i].Level >= m_ShipInfo.MaxLevel)
                    continue;

                // Class 305 selects a separate upgrade card type; the upgrade row is then found by
                // card type together with the item's current level.
                int cardType = (m_ShipInfo.Class == 305) ? 103 : 101;

                m_Card_UpGrade_Info = m_TableLoadManager.get_table<table_Card_Upgrade>().get_object<table_Card_Upgrade_Info>((x) =>
                {
                    return x.CardType == cardType && x.Level == m_UserShipList[i].Level;
                });
                // Gold must strictly exceed the price: with UpgradePrice 500 and exactly 500 gold,
                // the item is not counted even if Count is at or above CardNum.
                if (m_UserShipList[i].Count >= m_Card_UpGrade_Info.CardNum && m_MyGold > m_Card_UpGrade_Info.UpgradePrice)
                    m_DeckShipBadgeCount++;
            }
        }

        if (false == m_DeckMaxReward)
        {
            for (int i = 0; i < m_UserWingList.Count; i++)
            {
                m_WingInfo = m_TableLoadManager.get_table<table_Wing>().get_object<table_Wing_Info>(m_UserWingList[i].Index);

                if (m_UserWingList[i].Level >= m_WingInfo.MaxLevel)
                    continue;

                int cardType = (m_WingInfo.Class == 305) ? 104 : 102;

                m_Card_UpGrade_Info = m_TableLoadManager.get_table<table_Card_Upgrade>().get_object<table_Card_Upgrade_Info>((x) =>
                {
                    return x.CardType == cardType && x.Level == m_UserWingList[i].Level;
                });
                if (m_UserWingList[i].Count >= m_Card_UpGrade_Info.CardNum && m_MyGold > m_Card_UpGrade_Info.UpgradePrice)
                    m_DeckWingBadgeCount++;
            }
        }

        NormalSingleton<UIDeck>.instance.DeckMachineBadgeRefresh(ItemType.SHIP, (m_DeckShipBadgeCount > 0));
        NormalSingleton<UIDeck>.instance.DeckMachineBadgeRefresh(ItemType.WING, (m_DeckWingBadgeCount > 0));
        SetBadgeDeckObject(m_DeckShipBadgeCount + m_DeckWingBadgeCount, m_DeckMaxReward);
    }

    /// <summary>
    /// Simulates spending stored boxes. Each pass looks up the BoxNum required at the current open
    /// count and stops once the remaining boxes fall short; otherwise it deducts them and counts
    /// one claimable reward. For example, 7 boxes with BoxNum 3 at each step yields 2 rewards with
    /// 1 box left. Only field copies change, not the user data.
    /// </summary>
    public void UIBattleBoxBadgeCountRefresh()
    {
        m_TempBadgeCount = 0;

        m_BoxCount = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.BoxCount;
        m_BoxOpenCount = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.BoxOpenCount;

        while (true)
        {
            m_RewardBoxInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_RewardBox_Battle>().GetClassListValue(m_BoxOpenCount);

            if (m_BoxCount < m_RewardBoxInfo.BoxNum)
                break;

            m_BoxCount -= m_RewardBoxInfo.BoxNum;
            m_TempBadgeCount++;
            // Past 99 the open count wraps to 5, so later lookups cycle through rows 5 to 99.
            if (++m_BoxOpenCount > 99)
                m_BoxOpenCount = 5;
        }

        SetBadgeObject(MainMenuType.Battle, (m_TempBadgeCount));
    }

    /// <summary>
    /// For each mode with loaded ranking data, each period (day, week, month) whose IsReward equals
    /// 0 raises that period's flag on UIRank and adds one to the mode's count. A null mode entry
    /// leaves its flags and mode badge untouched. The Rank tab shows the total over both modes, at
    /// most 6.
    /// </summary>
    public void UIRankBadgeCountRefresh()
    {
        m_RankStoryModeBadgeCount = 0;
        m_RankBossModeBadgeCount = 0;

        m_RankListArr = DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr;

        UIRank rank = NormalSingleton<UIRank>.instance;

        if (null != m_RankListArr[(int)UIRank.RankModeType.StoryMode])
        {
            if (true == m_RankListArr[(int)UIRank.RankModeType.StoryMode].data.RewardRank.Day.IsReward.Equals(0))
            {
                m_RankStoryModeBadgeCount++;
                rank.m_DateBadgeStoryMode[(int)UIRank.RankDateType.Daily] = 1;
            }
            else
            {
                rank.m_DateBadgeStoryMode[(int)UIRank.RankDateType.Daily] = 0;
            }
            if (true == m_RankListArr[(int)UIRank.RankModeType.StoryMode].data.RewardRank.Week.IsReward.Equals(0))
            {
                m_RankStoryModeBadgeCount++;
                rank.m_DateBadgeStoryMode[(int)UIRank.RankDateType.Weekly] = 1;
            }
            else
            {
                rank.m_DateBadgeStoryMode[(int)UIRank.RankDateType.Weekly] = 0;
            }
            if (true == m_RankListArr[(int)UIRank.RankModeType.StoryMode].data.RewardRank.Month.IsReward.Equals(0))
            {
                m_RankStoryModeBadgeCount++;
                rank.m_DateBadgeStoryMode[(int)UIRank.RankDateType.Monthly] = 1;
            }
            else
            {
                rank.m_DateBadgeStoryMode[(int)UIRank.RankDateType.Monthly] = 0;
            }
            rank.RankModeBadgeObjectActive(UIRank.RankModeType.StoryMode, (m_RankStoryModeBadgeCount > 0));
        }
        if (null != m_RankListArr[(int)UIRank.RankModeType.BossMode])
        {
            if (true == m_RankListArr[(int)UIRank.RankModeType.BossMode].data.RewardRank.Day.IsReward.Equals(0))
            {
                m_RankBossModeBadgeCount++;
                rank.m_DateBadgeBossMode[(int)UIRank.RankDateType.Daily] = 1;
            }
            else
            {
                rank.m_DateBadgeBossMode[(int)UIRank.RankDateType.Daily] = 0;
            }
            if (true == m_RankListArr[(int)UIRank.RankModeType.BossMode].data.RewardRank.Week.IsReward.Equals(0))
            {
                m_RankBossModeBadgeCount++;
                rank.m_DateBadgeBossMode[(int)UIRank.RankDateType.Weekly] = 1;
            }
            else
            {
                rank.m_DateBadgeBossMode[(int)UIRank.RankDateType.Weekly] = 0;
            }
            if (true == m_RankListArr[(int)UIRank.RankModeType.BossMode].data.RewardRank.Month.IsReward.Equals(0))
            {
                m_RankBossModeBadgeCount++;
                rank.m_DateBadgeBossMode[(int)UIRank.RankDateType.Monthly] = 1;
            }
            else
            {
                rank.m_DateBadgeBossMode[(int)UIRank.RankDateType.Monthly] = 0;
            }
            rank.RankModeBadgeObjectActive(UIRank.RankModeType.BossMode, (m_RankBossModeBadgeCount > 0));
        }

        rank.RankDateBadgeObjectActive();

        SetBadgeObject(MainMenuType.Rank, (m_RankStoryModeBadgeCount + m_RankBossModeBadgeCount));
    }

    /// <summary>
    /// Counts missions that are complete but not collected (CurrentValue at or above CompleteValue,
    /// and IsReward 0 or less) across the day, week and month lists. It flags each period that has
    /// at least one such mission, then hands the flags to UIMission and the total to the Mission
    /// tab. Entry 0 of each list is counted too; UIMission uses that entry as the period's box
    /// reward.
    /// </summary>
    public void UIMissionBadgeCountRefresh()
    {
        m_MissionBadgeArr[(int)MissionType.DAY % 601] = 0;
        m_MissionBadgeArr[(int)MissionType.WEEK % 601] = 0;
        m_MissionBadgeArr[(int)MissionType.MONTH % 601] = 0;

        m_TempBadgeCount = 0;


        m_UserMissionData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserMissionList;
        for (int j = 0; j < m_UserMissionData.Day.Count; j++)
        {
            if (m_UserMissionData.Day[j].CurrentValue >= m_UserMissionData.Day[j].CompleteValue)
            {
                if (m_UserMissionData.Day[j].IsReward <= 0)
                {
                    m_TempBadgeCount++;
                    m_MissionBadgeArr[(int)MissionType.DAY % 601] = 1;
                }
            }
        }

        for (int j = 0; j < m_UserMissionData.Week.Count; j++)
        {
            if (m_UserMissionData.Week[j].CurrentValue >= m_UserMissionData.Week[j].CompleteValue)
            {
                if (m_UserMissionData.Week[j].IsReward <= 0)
                {
                    m_TempBadgeCount++;
                    m_MissionBadgeArr[(int)MissionType.WEEK % 601] = 1;
                }
            }
        }

        for (int j = 0; j < m_UserMissionData.Month.Count; j++)
        {
            if (m_UserMissionData.Month[j].CurrentValue >= m_UserMissionData.Month[j].CompleteValue)
            {
                if (m_UserMissionData.Month[j].IsReward <= 0)
                {
                    m_TempBadgeCount++;
                    m_MissionBadgeArr[(int)MissionType.MONTH % 601] = 1;
                }
            }
        }

        NormalSingleton<UIMission>.instance.MissionDateBadgeObjectActive(m_MissionBadgeArr);
        SetBadgeObject(MainMenuType.Mission, (m_TempBadgeCount));
    }

    /// <summary>
    /// A count of zero or less hides the badge but leaves its old label text in place.
    /// </summary>
    private void SetBadgeObject(MainMenuType p_Type, int p_BadgeCount = 0)
    {
        if (p_BadgeCount > 0)
        {
            m_BadgeObjectArr[(int)p_Type].SetActive(true);
            m_BadgeLabelArr[(int)p_Type].text = p_BadgeCount.ToString();
        }
        else
        {
            m_BadgeObjectArr[(int)p_Type].SetActive(false);
        }
    }
    /// <summary>
    /// Works like SetBadgeObject for the Deck tab, and also tints the badge sprite: blue when
    /// max-level rewards are pending, red otherwise.
    /// </summary>
    private void SetBadgeDeckObject(int p_BadgeCount = 0, bool m_MaxLevel = false)
    {
        if (p_BadgeCount > 0)
        {
            m_BadgeObjectArr[(int)MainMenuType.Deck].SetActive(true);
            m_BadgeLabelArr[(int)MainMenuType.Deck].text = p_BadgeCount.ToString();
            if (m_MaxLevel == true)
            {
                m_DeckBadgeSprite.color = new Color(100f / 255f, 125f / 255f, 255f / 255f, 255f / 255f);
            }
            else
            {
                m_DeckBadgeSprite.color = new Color(255f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
            }
        }
        else
        {
            m_BadgeObjectArr[(int)MainMenuType.Deck].SetActive(false);
        }
    }
    void LoadingIndicatorActive(bool p_Active)
    {
        m_loadingObject.SetActive(p_Active);
    }

    public bool IsLoadingIndicatorActive()
    {
        return m_loadingObject.activeSelf;
    }

    void NetworkNotConnectActive(bool p_Active)
    {
        m_NetworkNotConnectObject.SetActive(p_Active);
    }

    /// <summary>
    /// Runs while the tutorial is not marked complete or the stored state is below 44. At state 38
    /// it also sends a tutorial-complete request. The stored state itself is then cast to a message
    /// id and sent, so tutorial states double as e_message_manager values.
    /// </summary>
    public void TutorialCheck()
    {
        if (game_local_data.get_local_data_int("TutoralComplete") <= 0 || game_local_data.get_local_data_int("TutorialState") < 44)
        {
            if (game_local_data.get_local_data_int("TutorialState") == 38)
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_tutorial_complete_send, new TutorialCompleteRequestPacket(1));

            DontDestroySingleton<MessageManager>.instance.SendMsg((e_message_manager)game_local_data.get_local_data_int("TutorialState"));
        }
    }
}
