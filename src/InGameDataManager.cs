/*
 * Keeps the player's loadout and the running counters for one play session, and turns them into
 * JSON when a session ends. Six message types from MessageManager drive most of it. An init
 * message zeroes the session counters, and a player-data message rebuilds the loadout from table
 * lookups. Death, fleet-join and ad messages add to counters. Pickups and score arrive through
 * direct public calls, which also ask UiIngameController to refresh. At the end, the two
 * Get...Send methods build lists from the loadout and counters and serialize them, and
 * InitSocialAchievementData clears only the per-round social counts.
 */
using UnityEngine;
using System.Collections.Generic;

using CYNOVIA.Common.Utils;

public class InGameDataManager : DontDestroySingleton<InGameDataManager> {

    /// <summary>
    /// Loadout for the current run. Its optional parts stay null or 0 unless the player-data
    /// message supplies a positive index for them.
    /// </summary>
    public Ingame_Player_Data m_PlayerData;
    /// <summary>
    /// Session counters and flags. The plain counts are zeroed only by the init message; the
    /// m_Social_ counts are also zeroed by InitSocialAchievementData.
    /// </summary>
    public Ingame_Infomation_Data m_IngameInfomationData;

    /// <summary>
    /// Reused buffer for GetIngameEndSpendItemDataSend. It is cleared and refilled on each call, so
    /// it only ever holds the result of the last call.
    /// </summary>
    public List<IngameSpendData> data = new List<IngameSpendData>();

    protected override void _Awake()
    {
        // MessageHandler_enum reads both data objects, so they are created in this same Awake
        // right after the handler is registered.
        init_message_manager();

        m_PlayerData = new Ingame_Player_Data();
        m_IngameInfomationData = new Ingame_Infomation_Data();
    }

    /// <summary>
    /// 플레이어 정보 초기화
    /// </summary>
    private void InitDataManager()
    {
        // Runs on the init message. Only the session counters and flags are reset here;
        // m_PlayerData keeps its loadout until the next player-data message.
        m_IngameInfomationData.m_StageNum = 0;

        m_IngameInfomationData.m_Gold = 0;
        m_IngameInfomationData.m_ItemBox = 0;
        m_IngameInfomationData.m_Score = 0;

        m_IngameInfomationData.m_BlowFlyAccumulateCount = 0;
        m_IngameInfomationData.m_BeetleAccumulateCount = 0;
        m_IngameInfomationData.m_BugAccumulateCount = 0;
        m_IngameInfomationData.m_BugKingAccumulateCount = 0;
        m_IngameInfomationData.m_BossAccumulateCount = 0;
        m_IngameInfomationData.m_ShipUnionAccumulateCount = 0;
        m_IngameInfomationData.m_AdvertisementAccumulateCount = 0;

        //이번판 소셜 처치 숫자들 초기화
        m_IngameInfomationData.m_Social_BlowFlyAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BugAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BeetleAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BugKingAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BossAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BombAccumulateCount = 0;
        m_IngameInfomationData.m_Social_ItemBoxAccumulateCount = 0;

        //행성 으는 논리
        m_IngameInfomationData.m_PlanetClear = false;
        m_IngameInfomationData.m_PlanetPause = false;

        //행성 Ruby 이어하기 횟수
        m_IngameInfomationData.m_RubyContinueCount = 0;
    }

    private void init_message_manager()
    {
        // Subscribes MessageHandler_enum to exactly the six message types it switches on, so no
        // other message reaches it.
        DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum, new e_message_manager[] {
            e_message_manager.e_message_inside_axf_ingame_init,
            e_message_manager.e_message_inside_axf_ingame_playerdata_set,
            e_message_manager.e_message_inside_axf_ingame_enemy_death_accumulatecount,
            e_message_manager.e_message_inside_axf_ingame_boss_death_accumulatecount,
            e_message_manager.e_message_inside_axf_ingame_ship_union_accumulatecount,
            e_message_manager.e_message_inside_axf_ingame_advertisement_accumulatecount
        });
    }
    private void release_message_manager()
    {
        // Called from _Destroy so MessageManager no longer calls into this destroyed object.
        MessageManager.SAFE_RemoveAllReceiver(MessageHandler_enum);
    }

    public void MessageHandler_enum(e_message_manager message, object obj)
    {
        switch (message)
        {
            case e_message_manager.e_message_inside_axf_ingame_init:
                InitDataManager();
                break;

            case e_message_manager.e_message_inside_axf_ingame_playerdata_set:
                // The payload must be an mm_axf_ingame_playerdata. The as-cast gives null for any
                // other type, and SetPlayerData reads its fields directly.
                mm_axf_ingame_playerdata playerdata = obj as mm_axf_ingame_playerdata;
                SetPlayerData(playerdata);
                break;

            case e_message_manager.e_message_inside_axf_ingame_enemy_death_accumulatecount:
                mm_axf_ingame_EnemyInfoData EnemydeathCount = obj as mm_axf_ingame_EnemyInfoData;
                // Only four enemy types are counted by EnemyDeath_accumulateCount. Bosses arrive
                // through their own message below, so a boss kill is counted there and not through
                // m_Info.
                EnemyDeath_accumulateCount(EnemydeathCount.m_Info);
                break;

            case e_message_manager.e_message_inside_axf_ingame_boss_death_accumulatecount:
                m_IngameInfomationData.m_BossAccumulateCount += 1; //보스 처치갯수 + 1
                m_IngameInfomationData.m_Social_BossAccumulateCount += 1; //이번판 보스 처치갯수 + 1
                break;

            case e_message_manager.e_message_inside_axf_ingame_ship_union_accumulatecount:
                m_IngameInfomationData.m_ShipUnionAccumulateCount += 1; //연합 함대 합류 갯수 + 1
                break;

            case e_message_manager.e_message_inside_axf_ingame_advertisement_accumulatecount:
                m_IngameInfomationData.m_AdvertisementAccumulateCount += 1; //광고 본 횟수 갯수 + 1
                break;

            default:
                break;
        }
    }

    private void InitPlayerData()
    {
        // Clears every optional slot so that a slot the new message leaves at index 0 does not
        // keep the previous run's item or count. The ship data, parts and wing level are left
        // alone because SetPlayerData always overwrites them.
        m_PlayerData.m_ShipIdx = 0;
        m_PlayerData.m_Level = 0;

        m_PlayerData.m_HelperInfo = null;

        m_PlayerData.m_WingData.m_WingInfo = null;
        m_PlayerData.m_WingData.m_WingLevelInfo = null;

        m_PlayerData.m_ShieldInfo = null;
        m_PlayerData.m_ShieldCount = 0;

        m_PlayerData.m_BombInfo = null;
        m_PlayerData.m_BombCount = 0;

        m_PlayerData.m_NitroInfo = null;
        m_PlayerData.m_NitroCount = 0;

        m_PlayerData.m_BoosterGold = 0;
        m_PlayerData.m_BoosterScore = 0;
        m_PlayerData.m_BoosterPower = 0;
    }

    private void SetPlayerData(mm_axf_ingame_playerdata p_Data)
    {
        // The reset must come first, because each branch below fills its slot only when the
        // message's index is positive.
        InitPlayerData();

        m_PlayerData.m_ShipIdx = p_Data.m_Idx;
        m_PlayerData.m_Level = p_Data.m_Level;
        m_PlayerData.m_ShipData.m_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(m_PlayerData.m_ShipIdx);
        // Levels are 1-based against LevelInfo: level 1 reads LevelInfo[0], and level 3 reads
        // LevelInfo[2].
        m_PlayerData.m_ShipData.m_ShipLvInfo = m_PlayerData.m_ShipData.m_ShipInfo.LevelInfo[m_PlayerData.m_Level - 1];
        // The parts row is found through the ship row's Parts field, not through the message.
        m_PlayerData.m_PartsInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Parts>().get_object<table_Parts_Info>(m_PlayerData.m_ShipData.m_ShipInfo.Parts);

        if (p_Data.m_HelperIdx > 0)
        {
            m_PlayerData.m_HelperInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>().get_object<table_Helper_Info>(p_Data.m_HelperIdx);
        }

        // The wing level is stored even when no wing is equipped. Its level row is looked up only
        // inside the branch, again as level minus one.
        m_PlayerData.m_WingLevel = p_Data.m_AssistantLevel; //날개 레벨 불러오기
        if (p_Data.m_AssistantIdx > 0)
        {
            m_PlayerData.m_WingData.m_WingInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(p_Data.m_AssistantIdx);
            m_PlayerData.m_WingData.m_WingLevelInfo = m_PlayerData.m_WingData.m_WingInfo.LevelInfo[m_PlayerData.m_WingLevel - 1];
        }

        if (p_Data.m_ShieldIdx > 0)
        {
            m_PlayerData.m_ShieldInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Shield>().get_object<table_Shield_Info>(p_Data.m_ShieldIdx);
            m_PlayerData.m_ShieldCount = p_Data.m_ShieldCount;
        }

        if (p_Data.m_BombIdx > 0)
        {
            m_PlayerData.m_BombInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bomb>().get_object<table_Bomb_Info>(p_Data.m_BombIdx);
            m_PlayerData.m_BombCount = p_Data.m_BombCount;
        }

        if (p_Data.m_NitroIdx > 0)
        {
            m_PlayerData.m_NitroInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Nitro>().get_object<table_Nitro_Info>(p_Data.m_NitroIdx);
            m_PlayerData.m_NitroCount = p_Data.m_NitroCount;
        }

        // Stored as an int flag, 1 or 0, taken from the ship table row's Class.
        m_PlayerData.m_IsHero = m_PlayerData.m_ShipData.m_ShipInfo.Class == 305 ? 1 : 0;

        table_BoosterShop_Info temp;
        table_BoosterShop boosterShop = DontDestroySingleton<TableLoadManager>.instance.get_table<table_BoosterShop>();
        // Boosters come from the user's saved data and not from the message, so they apply
        // whatever p_Data carries.
        List<User_BoosterData> boosterInfoList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBoosterList;
        for (int i = 0; i < boosterInfoList.Count; i++)
        {
            // A row is fetched for every booster, but only the three indices below write a value.
            // Any other booster index is ignored, and a repeated index overwrites the earlier
            // value.
            temp = boosterShop.get_object<table_BoosterShop_Info>(boosterInfoList[i].Index);

            switch(boosterInfoList[i].Index)
            {
                case 210001:
                    m_PlayerData.m_BoosterGold = temp.Increment;
                    break;
                case 210003:
                    m_PlayerData.m_BoosterScore = temp.Increment;
                    break;
                case 210004:
                    m_PlayerData.m_BoosterPower = temp.Increment;
                    break;
            }
        }
        m_PlayerData.m_PlayerCount = p_Data.m_PlayerCount;
    }

    /// <summary>
    /// 인게임에서 아이템 + 정보 
    /// </summary>
    /// <param name="p_Type"></param>
    /// <param name="p_Value"></param>
    public void IngameItemAddData(IngameItemType p_Type, int p_Value)
    {
        // A Box pickup raises both the session box count and this round's social count. The other
        // listed types each change one field, and an unlisted type changes no counter.
        switch(p_Type)
        {
            case IngameItemType.Box:
                m_IngameInfomationData.m_ItemBox += p_Value;
                m_IngameInfomationData.m_Social_ItemBoxAccumulateCount += p_Value; //이번판 선물상자 획득 개수
                break;
            case IngameItemType.Gold:
                m_IngameInfomationData.m_Gold += p_Value;
                break;
            case IngameItemType.Ruby:
                m_IngameInfomationData.m_Score += p_Value;
                break;
        }

        // The UI refresh runs for every type, unlisted ones included.
        NormalSingleton<UiIngameController>.instance.ResetUIIngameItemData(p_Type);
    }
    
    /// <summary>
    /// 발사체가 아닌 외부적인 요인으로 골드 획득
    /// </summary>
    /// <param name="p_Score"></param>
    public void IngameScoreAdd(int p_Score)
    {
        // Adds straight to the score without going through IngameItemAddData, so only the score
        // display is refreshed.
        m_IngameInfomationData.m_Score += p_Score;

        NormalSingleton<UiIngameController>.instance.ScoreUIRefresh();
    }

    /// <summary>
    /// 몬스터가 죽을떄마다 :누적
    /// </summary>
    /// <param name="p_Info"></param>
    public void EnemyDeath_accumulateCount(table_Enemy_Info p_Info)
    {
        // Matched on the table Index cast from EnemyType. An enemy whose Index is none of these
        // four is not counted at all.
        switch(p_Info.Index)
        {
            case (int)EnemyType.Blowfly :
                m_IngameInfomationData.m_BlowFlyAccumulateCount += 1;
                m_IngameInfomationData.m_Social_BlowFlyAccumulateCount += 1;
                break;
            case (int)EnemyType.Bug:
                m_IngameInfomationData.m_BugAccumulateCount += 1;
                m_IngameInfomationData.m_Social_BugAccumulateCount += 1;
                break;
            case (int)EnemyType.Beetle:
                m_IngameInfomationData.m_BeetleAccumulateCount += 1;
                m_IngameInfomationData.m_Social_BeetleAccumulateCount += 1;
                break;
            case (int)EnemyType.BugKing:
                m_IngameInfomationData.m_BugKingAccumulateCount += 1;
                m_IngameInfomationData.m_Social_BugKingAccumulateCount += 1;
                break;

        }

    }
    
    /// <summary>
    /// 인게임 종료 할 때 아이템 정보 Data_send
    /// </summary>
    /// <returns></returns>
    public string GetIngameEndSpendItemDataSend()
    {
        // Cleared first so that repeated calls don't append duplicates.
        data.Clear();

        // Only equipped consumables are listed, in the order bomb, shield, nitro. For example,
        // with only a shield equipped, the array has one entry holding the shield's table Index
        // and m_ShieldCount.
        if (m_PlayerData.m_BombInfo != null)
        {
            data.Add(new IngameSpendData(m_PlayerData.m_BombInfo.Index, m_PlayerData.m_BombCount));
        }

        if (m_PlayerData.m_ShieldInfo != null)
        {
            data.Add(new IngameSpendData(m_PlayerData.m_ShieldInfo.Index, m_PlayerData.m_ShieldCount));
        }

        if (m_PlayerData.m_NitroInfo != null)
        {
            data.Add(new IngameSpendData(m_PlayerData.m_NitroInfo.Index, m_PlayerData.m_NitroCount));
        }

        // JsonHelper serializes the array; with nothing equipped, an empty array is serialized.
        string userItemDateSend = JsonHelper.ToJson(data.ToArray());
        return userItemDateSend;
    }

    /// <summary>
    /// 인게임 종료 할 때 누적되는 아이템 정보 (처치, 합류, 광고) Data_send
    /// </summary>
    /// <returns></returns>
    public string GetIngameEndMissionDataSend(bool p_Data = true)
    {
        // The list lives on m_IngameInfomationData and is cleared on each call, so with p_Data
        // false an empty array is serialized.
        m_IngameInfomationData.data.Clear();
        if (p_Data)
        {
            // Seven entries in a fixed order: the four enemy kill counts, the boss count, then the
            // fleet-join and ad counts. The numeric keys are passed through unchanged.
            m_IngameInfomationData.data.Add(new IngameMissionData(801, 40001, m_IngameInfomationData.m_BlowFlyAccumulateCount));
            m_IngameInfomationData.data.Add(new IngameMissionData(801, 40002, m_IngameInfomationData.m_BugAccumulateCount));
            m_IngameInfomationData.data.Add(new IngameMissionData(801, 40003, m_IngameInfomationData.m_BeetleAccumulateCount));
            m_IngameInfomationData.data.Add(new IngameMissionData(801, 40004, m_IngameInfomationData.m_BugKingAccumulateCount));
            m_IngameInfomationData.data.Add(new IngameMissionData(801, 80000, m_IngameInfomationData.m_BossAccumulateCount));
            m_IngameInfomationData.data.Add(new IngameMissionData(802, 0, m_IngameInfomationData.m_ShipUnionAccumulateCount));
            m_IngameInfomationData.data.Add(new IngameMissionData(803, 0, m_IngameInfomationData.m_AdvertisementAccumulateCount));
        }

        string userMissionDataSend = JsonHelper.ToJson(m_IngameInfomationData.data.ToArray());
        return userMissionDataSend;
    }

    public void AdRewardX2Data(int p_Magnification)
    {
        // Multiplies in place. For example, 120 gold and 3 boxes with p_Magnification 2 become 240
        // and 6. Score is not touched, and a second call multiplies again.
        m_IngameInfomationData.m_Gold *= p_Magnification;
        m_IngameInfomationData.m_ItemBox *= p_Magnification;
    }

    /// <summary>
    /// Clears only the per-round social counts. The cumulative counts that feed
    /// GetIngameEndMissionDataSend stay until the next init message.
    /// </summary>
    public void InitSocialAchievementData()
    {
        //게임종료. 이번판 소셜 처치 숫자들 초기화
        m_IngameInfomationData.m_Social_BlowFlyAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BugAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BeetleAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BugKingAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BossAccumulateCount = 0;
        m_IngameInfomationData.m_Social_BombAccumulateCount = 0;
        m_IngameInfomationData.m_Social_ItemBoxAccumulateCount = 0;
    }

    protected override void _Destroy()
    {
        base._Destroy();
        // Unregisters the handler so that no message is delivered to this object after it is
        // destroyed.
        release_message_manager();
    }
}
