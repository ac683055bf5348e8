/*
 * Sends the gameplay, shop, reward and social requests and applies their replies. Each on_request_
 * method formats "{endpoint}/{UserSN}/{UserAuthCode}" from m_TempServerURL and the stored login
 * data, adds any form fields, and passes the URL to WebServerManager.ConnectWebData with its reply
 * handler and OnFailed. Each reply handler parses JSON with JsonUtility and treats a result above
 * 1 as an error: it broadcasts the packet as response_error_code and then calls the matching
 * handler from the result part. Results 0 and 1 update data_manager's user_info and refresh the UI
 * singletons.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using CYNOVIA.Common.Utils;

public partial class ServerManager
{
    /// <summary>
    /// Called from _Awake; there is nothing to set up.
    /// </summary>
    void init_process_game()
    {

    }

    #region 초기화 관련
    /// <summary>
    /// Posts the chosen nickname. The reply handler stores it only after the server accepts it.
    /// </summary>
    void on_request_nickname_send(string p_NickName)
    {
        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("NickName", p_NickName);

        // Clears the shared builder so the previous request's URL does not remain in front of this
        // one.
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        // Every URL ends with the user serial and auth code from the login reply, so these
        // requests only work after login. Game end replaces the auth code.
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnNickResult, OnFailed);
    }

    /// <summary>
    /// On success, copies the server's nickname into login data, closes the input popup and
    /// refreshes the battle screen. Codes 104 and 105 reopen the input through
    /// OnNickNameErrorResult.
    /// </summary>
    void OnNickResult(string p_data)
    {
        NickNameResultPacket v_ResultPacket = new NickNameResultPacket();

        // The instance created above is discarded; JsonUtility.FromJson returns a new object built
        // from the reply text.
        v_ResultPacket = JsonUtility.FromJson<NickNameResultPacket>(p_data);

        // Results 0 and 1 count as success and anything above 1 as an error. For example, result
        // 104 takes this branch and result 1 takes the other.
        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnNickNameErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.NickName = v_ResultPacket.data.NickName;
            NormalSingleton<UIPopupSingleInputField>.instance.OpenPopup(false);
            // The battle screen is redrawn before its UI state is set to the nickname state.
            NormalSingleton<UIBattle>.instance.Reflash();
            NormalSingleton<UIBattle>.instance.UIState = UI_State.NICKNAME;
        }
    }

    /// <summary>
    /// Fetches the whole user state. No form is sent; only the serial and auth code in the URL
    /// identify the user.
    /// </summary>
    void on_request_userdata_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnUserDataResult, OnFailed);
    }

    /// <summary>
    /// Replaces the stored user data with the reply and restarts the stamina, shop, box and booster
    /// timers from it. It then either continues the login flow or returns the lobby to the deck
    /// screen.
    /// </summary>
    void OnUserDataResult(string p_data)
    {
        UserGameDataResultPacket v_ResultPacket = new UserGameDataResultPacket();

        v_ResultPacket = JsonUtility.FromJson<UserGameDataResultPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnUserDataErrorResult(v_ResultPacket.result);
        }
        else
        {
            // The data is replaced as a whole, so code that kept a reference to the old user data
            // object no longer sees updates.
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData = v_ResultPacket;
            // The stamina timer is restarted only when the server reports a positive cooldown; a
            // cooldown of zero leaves the timer as it was.
            if (0 < DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime)
                DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime);

            // Shop, box and booster timers are always rebuilt from the fresh data.
            DontDestroySingleton<data_manager>.instance.ShopInitTimeRefresh(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.ShopDataInitTime);
            DontDestroySingleton<data_manager>.instance.BoxRewardInitRefresh(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.BoxInitTime);
            DontDestroySingleton<data_manager>.instance.BoosterInitRefresh();

            // At startup the reply moves the login flow forward; in the lobby the same reply
            // serves as a resync.
            if (string.Equals(GallgUtility.GetCurrentSceneName(), "LoginScene"))
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_userdata_load, null, null);
            }
            else if (string.Equals(GallgUtility.GetCurrentSceneName(), "LobbyScene"))
            {
                // When the planet screen is open, it and its popup are hidden, the main menu is
                // shown on the deck tab and the banner ad is hidden. Otherwise only the tab
                // changes and the deck is redrawn.
                if (NormalSingleton<UIPlanet>.instance.isActiveAndEnabled)
                {
                    NormalSingleton<UIPopupPlanet>.instance.m_GO.SetActive(false);
                    NormalSingleton<UIPlanet>.instance.m_GO.SetActive(false);
                    NormalSingleton<UIMainMenu>.instance.m_GO.SetActive(true);
                    NormalSingleton<UIMainMenu>.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Deck);
                    NormalSingleton<UIDeck>.instance.Reflash();
                    DontDestroySingleton<GoogleAdmobManager>.instance.BannerActive(false);
                }
                else
                {
                    NormalSingleton<UIMainMenu>.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Deck);
                    NormalSingleton<UIDeck>.instance.Reflash();
                }
            }
        }
    }

    /// <summary>
    /// Fetches static game data, such as the default planet stamina that the stamina checks below
    /// compare against.
    /// </summary>
    void on_request_gamedata_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameDataResult, OnFailed);
    }

    void OnGameDataResult(string p_data)
    {
        GameDataResultPacket v_ResultPacket = new GameDataResultPacket();

        v_ResultPacket = JsonUtility.FromJson<GameDataResultPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameDataErrorResult(v_ResultPacket.result);
        }
        else
        {
            // Stored before the broadcast, so the table loader sees the new game data.
            DontDestroySingleton<data_manager>.instance.user_info.m_GameData = v_ResultPacket;
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_gamedata_tableload, null, null);
        }
    }
    #endregion

    #region 인게임 관련 박스, 시작, 종료
    /// <summary>
    /// Starts a play session. The server returns an execution code, which the end and pause-end
    /// requests send back.
    /// </summary>
    void on_request_gamestart_send(mm_axf_PlayMode p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        // Mode and deck come from the start-mode message payload.
        v_WWWForm.AddField("PlayMode", p_Packet.m_PlayMode);
        v_WWWForm.AddField("Deck", p_Packet.m_Deck);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameStartResult, OnFailed);
    }

    /// <summary>
    /// On success, stores the execution code and charges stamina in planet mode. On error, hides
    /// the load indicator and shows popups for codes 322 and 323.
    /// </summary>
    void OnGameStartResult(string p_data)
    {
        GameExecCodeResultPacket v_ResultPacket = new GameExecCodeResultPacket();

        v_ResultPacket = JsonUtility.FromJson<GameExecCodeResultPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {

            // Only the error path hides the indicator; on success it is left as it is.
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameStartErrorResult(v_ResultPacket.result);
        }
        else
        {
            // The stored execution code identifies this session in the later result request.
            DontDestroySingleton<data_manager>.instance.user_info.m_GameExecCodeData = v_ResultPacket;
            // Planet mode spends stamina. The cooldown is replaced and its timer restarted, then
            // the spent amount is subtracted and clamped at zero. For example, stamina 3 with 5
            // spent gives -2, which is stored as 0.
            if(DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.PlanetMode)
            {
                DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime = v_ResultPacket.data.PlanetStaminaCooltime;
                DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime);
                DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina -= v_ResultPacket.data.SpendPlanetStamina;

                if (DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina < 0)
                    DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina = 0;
            }
            

            // Sent only after the data above is stored, so whatever handles game start sees the
            // new execution code.
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_start, null, null);
        }
    }

    /// <summary>
    /// Reports the finished game: execution code, mode, score, boxes, gold, mission progress, spent
    /// items, and a stage value chosen by mode.
    /// </summary>
    void on_request_gameend_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("GameExecCode", DontDestroySingleton<data_manager>.instance.user_info.m_GameExecCodeData.data.GameExecCode);
        v_WWWForm.AddField("PlayMode", (int)DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType);
        v_WWWForm.AddField("Score", DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_Score);
        v_WWWForm.AddField("BoxCount", DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_ItemBox);
        v_WWWForm.AddField("Gold", DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_Gold);
        // This call passes true and the pause request passes false, so InGameDataManager builds
        // the mission data differently for a finished game.
        v_WWWForm.AddField("MissionData", DontDestroySingleton<InGameDataManager>.instance.GetIngameEndMissionDataSend(true));
        v_WWWForm.AddField("SpendItem", DontDestroySingleton<InGameDataManager>.instance.GetIngameEndSpendItemDataSend());
        // Planet mode sends the planet's Index only when it was cleared, and 0 otherwise; other
        // modes send the accumulated stage number.
        if (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.PlanetMode)
        {
            if (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_PlanetClear)
            {
                v_WWWForm.AddField("Stage", DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo.Index);
            }
            else
            {
                v_WWWForm.AddField("Stage", 0);
            }
        }
        else
        {
            v_WWWForm.AddField("Stage", NormalSingleton<StageManager>.instance.AccumelageStageNumber);
        }
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameEndResult, OnFailed);
    }

    /// <summary>
    /// Applies the game result. It stores the new auth code, adds gold and boxes, and updates story
    /// progress and free-experience play counts. In planet mode it then applies planet rewards and
    /// records the cleared planet; in other modes it only tells InGameManager that the result is
    /// done. On error it hides the indicator and broadcasts the error.
    /// </summary>
    void OnGameEndResult(string p_data)
    {
        GameEndResultPacket v_Packet = new GameEndResultPacket();

        v_Packet = JsonUtility.FromJson<GameEndResultPacket>(p_data);

        if (1 < v_Packet.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_Packet, null);
            OnGameEndErrorResult(v_Packet.result);
        }
        else
        {
            // The server issues a new auth code with each result. Storing it first means every
            // later URL, including the user data reload below, carries the current code.
            DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode = v_Packet.data.UserAuthCode;

            // Gold and box counts from this game are added as deltas, not replaced.
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Gold += v_Packet.data.Gold;
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.BoxCount += v_Packet.data.BoxCount;

            // Checks the items consumed in game against user data before anything else uses the
            // counts.
            DontDestroySingleton<data_manager>.instance.InGameConsumItemDataCheck();

            // Story progress only moves forward. A stored stage of 12 with an accumulated 15
            // becomes 15; an accumulated 10 leaves 12.
            if (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.StoryMode)
            {
                if(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Stage < NormalSingleton<StageManager>.instance.AccumelageStageNumber)
                {
                    DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Stage = NormalSingleton<StageManager>.instance.AccumelageStageNumber;
                }
                // The stage open state is checked on every story result, even when the stage did
                // not change.
                DontDestroySingleton<data_manager>.instance.StageOpenStateCheck();
            }

            // v_Info refers to the shared user_info object, so changes made through it are changes
            // to user data.
            ClientGameAccessPacket v_Info = DontDestroySingleton<data_manager>.instance.user_info;

            // The server's total play count replaces the local one.
            v_Info.m_UserData.data.UserGameData.PlayCount = v_Packet.data.PlayCount;

            bool v_RefreshCheck = false;

            // Updates free-experience play counts for ships and wings. When a count reaches the
            // PlayCount limit in the free experience table for its Index, one full user data
            // reload is requested. For example, a limit of 5 and a new count of 5 set the flag; a
            // count of 4 does not.
            for (int i = 0; i < v_Packet.data.FreeItemInfo.Count; i++)
            {
                switch ((ItemType)v_Packet.data.FreeItemInfo[i].ItemType)
                {
                    case ItemType.SHIP:
                        // Items that are not found by ListSN are skipped.
                        User_ShipData v_Ship = v_Info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_Packet.data.FreeItemInfo[i].ListSN).FirstOrDefault();
                        if (v_Ship != null)
                        {
                            v_Ship.PlayCount = v_Packet.data.FreeItemInfo[i].PlayCount;
                            if (DontDestroySingleton<TableLoadManager>.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(v_Ship.Index).PlayCount <= v_Ship.PlayCount)
                            {
                                v_RefreshCheck = true;
                            }
                        }
                        break;
                    case ItemType.WING:
                        User_WingData v_Wing = v_Info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_Packet.data.FreeItemInfo[i].ListSN).FirstOrDefault();
                        if (v_Wing != null)
                        {
                            v_Wing.PlayCount = v_Packet.data.FreeItemInfo[i].PlayCount;
                            if (DontDestroySingleton<TableLoadManager>.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(v_Wing.Index).PlayCount <= v_Wing.PlayCount)
                            {
                                v_RefreshCheck = true;
                            }
                        }
                        break;
                }
            }

            // A single reload covers any number of expired items. It goes through MessageManager,
            // so it passes the network check and gets its own endpoint.
            if (v_RefreshCheck)
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_user_access_data_all, null, null);

            // Planet mode hides the load indicator here; in other modes the indicator is left to
            // InGameManager's result handling.
            if (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.PlanetMode)
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);
                // The reward list may be null or empty. Each entry is applied by type: gold and
                // cash are added, shield, bomb and nitro are merged by ListSN and Index, and
                // energy raises stamina.
                if (null != v_Packet.data.RewardItemInfo && 0 < v_Packet.data.RewardItemInfo.Count)
                {
                    for (int i = 0; i < v_Packet.data.RewardItemInfo.Count; i++)
                    {
                        switch ((ItemType)v_Packet.data.RewardItemInfo[i].ItemType)
                        {
                            case ItemType.GOLD:
                                v_Info.m_UserData.data.UserGameData.Gold += v_Packet.data.RewardItemInfo[i].ItemValue;
                                break;
                            case ItemType.CASH:
                                v_Info.m_UserData.data.UserGameData.Cash += v_Packet.data.RewardItemInfo[i].ItemValue;
                                break;
                            case ItemType.SHIELD:
                                // A shield counts as owned only when both ListSN and Index match.
                                User_SheildData v_Sheild = v_Info.m_UserData.data.UserShieldList.Where(x => x.ListSN == v_Packet.data.RewardItemInfo[i].ItemInfo.ListSN && x.Index == v_Packet.data.RewardItemInfo[i].ItemInfo.Index).FirstOrDefault();
                                if (v_Sheild != null)
                                {
                                    // An owned item gets the reward count added.
                                    v_Sheild.Count += v_Packet.data.RewardItemInfo[i].ItemInfo.RewardCount;
                                }
                                else
                                {
                                    // A new item is added with the packet's Count, deck 0 and no
                                    // expiry.
                                    v_Info.m_UserData.data.UserShieldList.Add(new User_SheildData(v_Packet.data.RewardItemInfo[i].ItemInfo.ListSN
                                       , v_Packet.data.RewardItemInfo[i].ItemInfo.Index
                                       , v_Packet.data.RewardItemInfo[i].ItemInfo.Count
                                       , 0
                                       , string.Empty
                                       , 0));
                                }
                                break;

                            case ItemType.BOMB:
                                // Bombs follow the same merge rule as shields.
                                User_BombData v_Bomb = v_Info.m_UserData.data.UserBombList.Where(x => x.ListSN == v_Packet.data.RewardItemInfo[i].ItemInfo.ListSN && x.Index == v_Packet.data.RewardItemInfo[i].ItemInfo.Index).FirstOrDefault();
                                if (v_Bomb != null)
                                {
                                    v_Bomb.Count += v_Packet.data.RewardItemInfo[i].ItemInfo.RewardCount;
                                }
                                else
                                {
                                    v_Info.m_UserData.data.UserBombList.Add(new User_BombData(v_Packet.data.RewardItemInfo[i].ItemInfo.ListSN
                                       , v_Packet.data.RewardItemInfo[i].ItemInfo.Index
                                       , v_Packet.data.RewardItemInfo[i].ItemInfo.Count
                                       , 0
                                       , string.Empty
                                       , 0));
                                }
                                break;
                            case ItemType.NITRO:
                                // Nitro follows the same merge rule as shields.
                                User_NitroData v_Nitro = v_Info.m_UserData.data.UserNitroList.Where(x => x.ListSN == v_Packet.data.RewardItemInfo[i].ItemInfo.ListSN && x.Index == v_Packet.data.RewardItemInfo[i].ItemInfo.Index).FirstOrDefault();
                                if (v_Nitro != null)
                                {
                                    v_Nitro.Count += v_Packet.data.RewardItemInfo[i].ItemInfo.RewardCount;
                                }
                                else
                                {
                                    v_Info.m_UserData.data.UserNitroList.Add(new User_NitroData(v_Packet.data.RewardItemInfo[i].ItemInfo.ListSN
                                        , v_Packet.data.RewardItemInfo[i].ItemInfo.Index
                                        , v_Packet.data.RewardItemInfo[i].ItemInfo.Count
                                        , 0
                                        , string.Empty
                                        , 0));
                                }
                                break;
                            case ItemType.ENERGY:
                                DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina += v_Packet.data.RewardItemInfo[i].ItemValue;
                                // Reaching the default stamina stops recovery. For example, with a
                                // default of 5, stamina 3 plus a reward of 2 gives 5, so the timer
                                // and the cooldown are reset to 0.
                                if (DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina >= DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.PlanetDefaultStamina)
                                {
                                    DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(0);
                                    DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime = 0;
                                }
                                break;
                        }
                    }
                }

                Ingame_Infomation_Data v_InGameInfomation_Data = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
                // A paused planet game still needs its result action finished, so InGameManager is
                // told directly.
                if (v_InGameInfomation_Data.m_PlanetPause)
                {
                    NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_result_action_end, null);
                }

                // A planet is added to the played list only when it was not already clear, was
                // cleared in this run and is not listed yet, so the list never holds duplicates.
                if (v_InGameInfomation_Data.m_IngamePlanetInfo.State != PlanetState.Clear)
                {
                    if (v_InGameInfomation_Data.m_PlanetClear)
                    {
                        if (!v_Info.m_UserData.data.UserPlanetPlayList.Contains(v_InGameInfomation_Data.m_IngamePlanetInfo.Index))
                            v_Info.m_UserData.data.UserPlanetPlayList.Add(v_InGameInfomation_Data.m_IngamePlanetInfo.Index);
                    }
                }
            }
            else
            { 
                // Outside planet mode the result action is finished straight away; the reward list
                // is not read.
                NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_result_action_end, null);
            }
        }
    }
    #endregion

    #region 일시정지 종료 관련
    /// <summary>
    /// Ends a paused game on the same result endpoint, with score, boxes, gold and stage all 0.
    /// Mission data is built with false, and spent items are still reported.
    /// </summary>
    void on_request_game_pause_end_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("GameExecCode", DontDestroySingleton<data_manager>.instance.user_info.m_GameExecCodeData.data.GameExecCode);
        v_WWWForm.AddField("PlayMode", (int)DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType);
        v_WWWForm.AddField("Score", 0);
        v_WWWForm.AddField("BoxCount", 0);
        v_WWWForm.AddField("Gold", 0);
        v_WWWForm.AddField("MissionData", DontDestroySingleton<InGameDataManager>.instance.GetIngameEndMissionDataSend(false));
        v_WWWForm.AddField("SpendItem", DontDestroySingleton<InGameDataManager>.instance.GetIngameEndSpendItemDataSend());
        v_WWWForm.AddField("Stage", 0);

        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGamePauseEndResult, OnFailed);
    }

    /// <summary>
    /// On success, stores the new auth code, checks consumed items and broadcasts result_action_end
    /// through MessageManager. Unlike OnGameEndResult, it applies no currency or progress changes.
    /// </summary>
    void OnGamePauseEndResult(string p_data)
    {
        GameEndResultPacket v_ResultPacket = new GameEndResultPacket();

        v_ResultPacket = JsonUtility.FromJson<GameEndResultPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGamePauseEndErrorResult(v_ResultPacket.result);
        }
        else
        {
            // The pause result also rotates the auth code, so it must be stored before the next
            // request.
            DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode = v_ResultPacket.data.UserAuthCode;
            DontDestroySingleton<data_manager>.instance.InGameConsumItemDataCheck();
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_axf_ingame_result_action_end, null, null);
        }
    }
    #endregion

    #region 인게임 컨티뉴 관련
    /// <summary>
    /// Buys a continue. No form is sent; the server chooses the cost and reports it in the reply.
    /// </summary>
    void on_request_game_cash_continue_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameCashContinueResult, OnFailed);
    }

    /// <summary>
    /// On success, subtracts the cost from gold or cash according to the reply's item type; other
    /// types cost nothing locally. It then stores the continue count, hides the game-over panel for
    /// the current mode and resumes play.
    /// </summary>
    void OnGameCashContinueResult(string p_data)
    {
        ContinueMoneyPacket v_ResultPacket = new ContinueMoneyPacket();

        v_ResultPacket = JsonUtility.FromJson<ContinueMoneyPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            // This call resolves to the int overload of the same name, which is the error handler
            // in the result part and handles code 303.
            OnGameCashContinueResult(v_ResultPacket.result);
        }
        else
        {
            // For example, item type CASH with value 50 subtracts 50 from Cash and leaves Gold
            // unchanged.
            switch ((ItemType)v_ResultPacket.data.ItemType)
            {
                case ItemType.GOLD:
                    DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Gold -= v_ResultPacket.data.ItemValue;
                    break;
                case ItemType.CASH:
                    DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Cash -= v_ResultPacket.data.ItemValue;
                    break;
            }
            // The server's count replaces the local one instead of being added to it.
            DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_RubyContinueCount = v_ResultPacket.data.ContinueCount;
            if (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.PlanetMode)
            {
                // Planet mode uses its own game-over panel, so the mode decides which one is
                // hidden.
                NormalSingleton<UiIngameController>.instance.m_UIIngameOverPlanet.SetActive(false);
            }
            else
                NormalSingleton<UiIngameController>.instance.m_UIIngameOver.SetActive(false);

            // Play resumes only after the panel is hidden and the count is stored.
            NormalSingleton<InGameManager>.instance.ContinueGameStart();
        }
    }
    #endregion

    #region 랭킹 관련
    /// <summary>
    /// Requests a rank list for the packet's mode and records what to do with the reply.
    /// </summary>
    void on_request_rank_send(mm_axf_Ranking p_RankPacket)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("PlayMode", p_RankPacket.m_PlayMode);

        // Story mode marks slot 0; every other mode marks slot 1.
        if (p_RankPacket.m_PlayMode.Equals((int)IngameType.StoryMode))
            m_RankModeArr[0] = 1;
        else
            m_RankModeArr[1] = 1;

        // The refresh flag is queued so that the reply, whenever it arrives, takes the flag of the
        // oldest outstanding request.
        m_RefreshQueue.Enqueue(p_RankPacket.m_Refresh);

        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnRankResult, OnFailed);
    }

    /// <summary>
    /// Stores the rank list in the slot marked by the request, then acts on the refresh flag
    /// dequeued for it. On error it broadcasts and calls the rank error handler and leaves the
    /// queue and the slots as they are.
    /// </summary>
    void OnRankResult(string p_data)
    {
        RankingListPacket v_ResultPacket = new RankingListPacket();

        v_ResultPacket = JsonUtility.FromJson<RankingListPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnRankErrorResult(v_ResultPacket.result);
        }
        else
        {
            // Slot 1 is checked first, and filing there also clears the main menu's initial rank
            // badge flag. If no slot is marked, the list is not stored but a flag is still taken
            // from the queue.
            if (0 < m_RankModeArr[1])
            {
                DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[1] = v_ResultPacket;
                m_RankModeArr[1] = 0;
                NormalSingleton<UIMainMenu>.instance.m_InitRankBadge = false;
            }
            else if (0 < m_RankModeArr[0])
            {
                DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[0] = v_ResultPacket;
                m_RankModeArr[0] = 0;
            }

            // Reset so that an empty queue behaves like flag 0.
            m_Refresh = 0;

            if (0 < m_RefreshQueue.Count)
                m_Refresh = m_RefreshQueue.Dequeue();

            // Flag 0 opens the rank display, flag 1 only refreshes the rank badge, and any other
            // value, such as 2, does both.
            if (m_Refresh.Equals(0))
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_rank, null, null);
            }
            else if (m_Refresh.Equals(1))
            {
                NormalSingleton<UIMainMenu>.instance.UIRankBadgeCountRefresh();
            }
            else
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_rank, null, null);
                NormalSingleton<UIMainMenu>.instance.UIRankBadgeCountRefresh();
            }
        }
    }

    /// <summary>
    /// Claims a rank reward for a mode and a rank type.
    /// </summary>
    void on_request_rank_reward_send(mm_axf_Ranking_Reward p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("PlayMode", p_Packet.m_PlayMode);
        v_WWWForm.AddField("RankType", p_Packet.m_RankType);

        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnRankRewardResult, OnFailed);
    }

    /// <summary>
    /// On success, stores the box reward and reloads the rank view with the Boss mode value.
    /// </summary>
    void OnRankRewardResult(string p_data)
    {
        BoxRewardPacket v_ResultPacket = new BoxRewardPacket();

        v_ResultPacket = JsonUtility.FromJson<BoxRewardPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnRankRewardErrorResult(v_ResultPacket.result);
        }
        else
        {
            // The reward goes through the shared box reward setter, as mission box rewards do.
            DontDestroySingleton<data_manager>.instance.SetBoxRewardData(v_ResultPacket);

            NormalSingleton<UIRank>.instance.RankLoad((int)AchievementModeType.Boss);
        }
    }
    #endregion

    #region 미션 리스트 관련
    /// <summary>
    /// Keeps the request packet so the reply knows its load type.
    /// </summary>
    void on_request_mission_list_load(mm_axf_MissionLoad p_Packet)
    {
        m_MissionLoadPacket = p_Packet;

        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameMissionListResult, OnFailed);
    }

    /// <summary>
    /// On success, replaces the mission lists with the server's lists and always refreshes the
    /// mission badge. The mission screen is also redrawn when the kept load type is above 0.
    /// </summary>
    void OnGameMissionListResult(string p_data)
    {
        MissionListPacket v_ResultPacket = new MissionListPacket();

        v_ResultPacket = JsonUtility.FromJson<MissionListPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameMissionListErrorResult(v_ResultPacket.result);
        }
        else
        {
            // The whole list object is replaced, so a list reference held elsewhere, such as
            // m_MissionDateList, still points to the old lists until it is read again.
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserMissionList = v_ResultPacket.data.UserMissionList;

            if (0 < m_MissionLoadPacket.m_MissionLoadType)
            {
                NormalSingleton<UIMission>.instance.MissionDataRefresh();
            }
            NormalSingleton<UIMainMenu>.instance.UIMissionBadgeCountRefresh();
        }
    }

    /// <summary>
    /// Claims one mission's reward by its index.
    /// </summary>
    void on_request_mission_reward_load(mm_axf_MissionReward p_Data)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("MissionIndex", p_Data.m_MissionIndex);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameMissionRewardResult, OnFailed);
    }

    /// <summary>
    /// Marks the rewarded mission locally. The mission UI must still hold the claimed item in
    /// m_RewardItem and the active tab in m_MissionDateType when the reply arrives, because both
    /// are read here instead of being sent with the request.
    /// </summary>
    void OnGameMissionRewardResult(string p_data)
    {
        MissionRewardPacket v_ResultPacket = new MissionRewardPacket();

        v_ResultPacket = JsonUtility.FromJson<MissionRewardPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameMissionRewardErrorResult(v_ResultPacket.result);
        }
        else
        {
            MissionItem v_Item = NormalSingleton<UIMission>.instance.m_RewardItem;

            // The item is shown as completed before the data is updated.
            v_Item.CompleteBoxOn(true, true, true);

            // A tab type other than day, week or month leaves the list from the previous call in
            // place.
            switch (NormalSingleton<UIMission>.instance.m_MissionDateType)
            {
                case MissionType.DAY:
                    m_MissionDateList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserMissionList.Day;
                    break;
                case MissionType.WEEK:
                    m_MissionDateList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserMissionList.Week;
                    break;
                case MissionType.MONTH:
                    m_MissionDateList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserMissionList.Month;
                    break;
            }


            // Stops at the first entry whose Index matches the claimed mission.
            for (int i = 0; i < m_MissionDateList.Count; i++)
            {
                User_MissionTabData v_TempData = m_MissionDateList[i];
                if (v_TempData.Index.Equals(v_Item.m_MissionData.m_Data.Index))
                {
                    m_MissionDateData = m_MissionDateList[i];
                    m_MissionDateData.IsReward = 1;
                    m_MissionDateList[i] = m_MissionDateData;
                    break;
                }
            }

            NormalSingleton<UIMainMenu>.instance.UIMissionBadgeCountRefresh();

            // The reward UI is refreshed with 1 both for the screen and for the claimed mission's
            // tab entry.
            NormalSingleton<UIMission>.instance.MissionRewardRefresh(1);
            NormalSingleton<UIMission>.instance.MissionTabRewardRefresh(v_Item.m_MissionData.m_Data.Index, 1);
            // Adds the reward amount for its item type through data_manager.
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh((ItemType)v_ResultPacket.data.ItemType, v_ResultPacket.data.ItemValue);
        }
    }

    /// <summary>
    /// Claims the reward box for a mission type.
    /// </summary>
    void on_request_mission_boxreward_load(mm_axf_MissionBoxReward p_Data)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("MissionType", p_Data.m_MissionType);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameMissionBoxRewardResult, OnFailed);
    }

    /// <summary>
    /// On success, records the lucky box achievement, stores the box reward and redraws the mission
    /// screen.
    /// </summary>
    void OnGameMissionBoxRewardResult(string p_data)
    {
        BoxRewardPacket v_ResultPacket = new BoxRewardPacket();

        v_ResultPacket = JsonUtility.FromJson<BoxRewardPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameMissionBoxRewardErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<GooglePlayManager>.instance.LuckyBoxAchievement();
            DontDestroySingleton<data_manager>.instance.SetBoxRewardData(v_ResultPacket);
            NormalSingleton<UIMission>.instance.Reflash();
        }
    }
    #endregion

    #region 보상박스 관련
    /// <summary>
    /// Opens an item box; only the serial and auth code are sent.
    /// </summary>
    void on_request_itembox_reward_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameItemBoxRewardResult, OnFailed);
    }

    /// <summary>
    /// On success, stores the reward and sets the box count and open count to the server's values
    /// instead of adding to them. It then records the achievement and refreshes the badges and the
    /// battle screen's box view.
    /// </summary>
    void OnGameItemBoxRewardResult(string p_data)
    {
        ItemBoxRewardPacket v_ResultPacket = new ItemBoxRewardPacket();

        v_ResultPacket = JsonUtility.FromJson<ItemBoxRewardPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameItemBoxRewardErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<data_manager>.instance.SetBoxRewardData(v_ResultPacket);
            // Absolute values from the server, so repeated replies do not count a box twice.
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.BoxCount = v_ResultPacket.BoxInfo.BoxCount;
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.BoxOpenCount = v_ResultPacket.BoxInfo.BoxOpenCount;

            DontDestroySingleton<GooglePlayManager>.instance.LuckyBoxAchievement();

            NormalSingleton<UIMainMenu>.instance.UIBattleBoxBadgeCountRefresh();
            NormalSingleton<UIMainMenu>.instance.UIDeckBadgeCountRefresh();

            NormalSingleton<UIBattle>.instance.BoxCheck();
        }
    }
    #endregion

    #region 인앱 관련
    /// <summary>
    /// First step of an in-app purchase. It sends the store type for this device and the product
    /// index, and keeps the effect position for the final reply.
    /// </summary>
    void on_request_InappPaymentServer_send(InappPaymentServerRequestData p_data)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("StoreType", (int)GallgUtility.GetDeviceInappType());
        v_WWWForm.AddField("Index", p_data.m_Index);

        m_SuccessPos = p_data.m_SuccessPos;
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameInappPaymentServerResult, OnFailed);
    }

    /// <summary>
    /// On success, stores the server's purchase data and asks IAPManager to start the store
    /// purchase. The store result later comes back as a Google Play or App Store complete message.
    /// </summary>
    void OnGameInappPaymentServerResult(string p_data)
    {
        InappPaymentServerPacket v_ResultPacket = new InappPaymentServerPacket();

        v_ResultPacket = JsonUtility.FromJson<InappPaymentServerPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameInappPaymentServerErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<data_manager>.instance.user_info.m_InappServerResultData = v_ResultPacket;
            DontDestroySingleton<IAPManager>.instance.SelectBuyIAP();
        }
    }

    /// <summary>
    /// Sends the Google Play purchase for verification. The serial and auth code go both in the URL
    /// and in the form, and PurchaseData and Signature are trimmed of surrounding whitespace.
    /// </summary>
    void on_request_Inapp_payment_google_complete_send(InappPaymentCompleteGoogleRequestData p_data)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("UserSN", p_data.m_UserSN);
        v_WWWForm.AddField("UserAuthCode", p_data.m_UserAuthCode);
        v_WWWForm.AddField("Nonce", p_data.m_Nonce);
        v_WWWForm.AddField("Index", p_data.m_Index);
        v_WWWForm.AddField("PurchaseData", p_data.m_PurchaseData.Trim());
        v_WWWForm.AddField("Signature", p_data.m_Signature.Trim());
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameInappPaymentCompleteResult, OnFailed);
    }

    /// <summary>
    /// Sends the App Store receipt for verification. Unlike the Google Play path, the receipt is
    /// not trimmed.
    /// </summary>
    void on_request_Inapp_payment_apple_complete_send(InappPaymentCompleteAppleRequestData p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("UserSN", p_Packet.m_UserSN);
        v_WWWForm.AddField("UserAuthCode", p_Packet.m_UserAuthCode);
        v_WWWForm.AddField("Nonce", p_Packet.m_Nonce);
        v_WWWForm.AddField("Index", p_Packet.m_Index);
        v_WWWForm.AddField("ReceiptData", p_Packet.m_ReceiptData);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameInappPaymentCompleteResult, OnFailed);
    }

    /// <summary>
    /// Shared reply for both store paths. It adds the granted cash, plays the money effect at the
    /// saved position, and marks the user as a payer by raising IsBilling to 1 when it is 0 or
    /// less.
    /// </summary>
    void OnGameInappPaymentCompleteResult(string p_data)
    {
        InappPaymentCompletePacket v_ResultPacket = new InappPaymentCompletePacket();

        v_ResultPacket = JsonUtility.FromJson<InappPaymentCompletePacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameInappPaymentCompleteErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh(ItemType.CASH, v_ResultPacket.data.Cash);
            NormalSingleton<UIShop>.instance.SuccessMoneyAction(ItemType.CASH, m_SuccessPos);

            if (DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.IsBilling <= 0)
                DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.IsBilling = 1;
        }
    }
    #endregion

    #region 쿠폰보상 관련
    /// <summary>
    /// Redeems a coupon code typed by the player.
    /// </summary>
    void on_request_coupon_reward_send(string p_CouponCode)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("CouponCode", p_CouponCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameCouponRewardCompleteResult, OnFailed);
    }

    /// <summary>
    /// Applies each coupon reward: gold and cash through PriceValueRefresh, ships merged by ListSN
    /// and Index, and every other type handled as a wing. A ship or wing at or above its table
    /// MaxLevel triggers the max upgrade achievement. A single popup then lists all rewards.
    /// </summary>
    void OnGameCouponRewardCompleteResult(string p_data)
    {
        CouponRewardCompletePacket v_Packet = new CouponRewardCompletePacket();

        v_Packet = JsonUtility.FromJson<CouponRewardCompletePacket>(p_data);

        if (1 < v_Packet.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_Packet, null);
            OnGameCouponRewardCompleteErrorResult(v_Packet.result);
        }
        else
        {
            for (int i = 0; i < v_Packet.data.Count; i++)
            {
                if (v_Packet.data[i].RewardItemType == (int)ItemType.GOLD || v_Packet.data[i].RewardItemType == (int)ItemType.CASH)
                {
                    DontDestroySingleton<data_manager>.instance.PriceValueRefresh((ItemType)v_Packet.data[i].RewardItemType, v_Packet.data[i].RewardItemValue);
                }
                else if (v_Packet.data[i].RewardItemType == (int)ItemType.SHIP)
                {
                    // SingleOrDefault throws InvalidOperationException if more than one owned ship
                    // shares this ListSN and Index, so that pair must be unique.
                    User_ShipData v_Ship = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_Packet.data[i].RewardItemInfo.ListSN && x.Index == v_Packet.data[i].RewardItemInfo.Index).SingleOrDefault();
                    table_Ship_Info v_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_Packet.data[i].RewardItemInfo.Index);
                    if (null != v_Ship)
                    {
                        // An owned ship takes the server's level and count.
                        v_Ship.ListSN = v_Packet.data[i].RewardItemInfo.ListSN;
                        v_Ship.Index = v_Packet.data[i].RewardItemInfo.Index;
                        v_Ship.Level = v_Packet.data[i].RewardItemInfo.Level;
                        v_Ship.Count = v_Packet.data[i].RewardItemInfo.Count;
                    }
                    else
                    {
                        // A new ship gets the reward's level and count, with every other field
                        // zero or empty.
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Add(new User_ShipData(v_Packet.data[i].RewardItemInfo.ListSN
                                                                                                              , v_Packet.data[i].RewardItemInfo.Index
                                                                                                              , v_Packet.data[i].RewardItemInfo.Level
                                                                                                              , v_Packet.data[i].RewardItemInfo.Count
                                                                                                              , 0
                                                                                                              , 0
                                                                                                              , 0
                                                                                                              , string.Empty
                                                                                                              , 0
                                                                                                              , 0));
                    }

                    // For example, a reward at level 10 with a table MaxLevel of 10 records the
                    // achievement for the ship's class.
                    if (v_Packet.data[i].RewardItemInfo.Level >= v_ShipInfo.MaxLevel)
                    {
                        DontDestroySingleton<GooglePlayManager>.instance.AchievementMarchineUpgradeMax((ItemType)v_Packet.data[i].RewardItemType, (ClassType)v_ShipInfo.Class);
                    }
                }
                else
                {
                    // Every reward type that is not gold, cash or a ship is looked up as a wing.
                    User_WingData v_Wing = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_Packet.data[i].RewardItemInfo.ListSN && x.Index == v_Packet.data[i].RewardItemInfo.Index).SingleOrDefault();
                    table_Wing_Info v_WingInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_Packet.data[i].RewardItemInfo.Index);
                    if (null != v_Wing)
                    {
                        v_Wing.ListSN = v_Packet.data[i].RewardItemInfo.ListSN;
                        v_Wing.Index = v_Packet.data[i].RewardItemInfo.Index;
                        v_Wing.Level = v_Packet.data[i].RewardItemInfo.Level;
                        v_Wing.Count = v_Packet.data[i].RewardItemInfo.Count;
                    }
                    else
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Add(new User_WingData(v_Packet.data[i].RewardItemInfo.ListSN
                                                                                                          , v_Packet.data[i].RewardItemInfo.Index
                                                                                                          , v_Packet.data[i].RewardItemInfo.Level
                                                                                                          , v_Packet.data[i].RewardItemInfo.Count
                                                                                                          , 0
                                                                                                          , 0
                                                                                                          , 0
                                                                                                          , string.Empty
                                                                                                          , 0
                                                                                                          , 0));
                    }

                    if (v_Packet.data[i].RewardItemInfo.Level >= v_WingInfo.MaxLevel)
                    {
                        DontDestroySingleton<GooglePlayManager>.instance.AchievementMarchineUpgradeMax((ItemType)v_Packet.data[i].RewardItemType, (ClassType)v_WingInfo.Class);
                    }
                }
            }
            // The popup gets the whole reward list, including gold and cash entries.
            NormalSingleton<UIPopupMoneyInfo>.instance.SetPopupMoneyList(v_Packet.data, "Popup_Title_Notice");
        }
    }
    #endregion

    #region 튜토리얼 관련
    /// <summary>
    /// Reports tutorial completion with the packet's value.
    /// </summary>
    void on_request_tutorial_complete_send(TutorialCompleteRequestPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("TutorialCompleted", p_Packet.m_Complete);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameTutorialCompleteResult, OnFailed);
    }

    /// <summary>
    /// A successful reply needs no local change.
    /// </summary>
    void OnGameTutorialCompleteResult(string p_data)
    {
        ServerResponsePacketStruct v_ResultPacket = new ServerResponsePacketStruct();

        v_ResultPacket = JsonUtility.FromJson<ServerResponsePacketStruct>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameTutorialCompleteErrorResult(v_ResultPacket.result);
        }
    }
    #endregion

    #region 페이스북 관련

    /// <summary>
    /// Sends the Facebook id and access token so the server can build the friend list.
    /// </summary>
    void on_request_facebookfriendList_send(FaceBookFriendListRequestPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("id", p_Packet.m_Id);
        v_WWWForm.AddField("accesstoken", p_Packet.m_AccessToken);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameFaceBookFriendsListResult, OnFailed);
    }

    /// <summary>
    /// Hides the load indicator before reading the result, so both success and error clear it. On
    /// success the whole packet is broadcast as friendslist_complete.
    /// </summary>
    void OnGameFaceBookFriendsListResult(string p_data)
    {
        FaceBookFriendsListPacket v_ResultPacket = new FaceBookFriendsListPacket();

        v_ResultPacket = JsonUtility.FromJson<FaceBookFriendsListPacket>(p_data);

        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameFaceBookFriendsListErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_game_facebook_friendslist_complete, v_ResultPacket, null);
        }
    }

    /// <summary>
    /// Claims a Facebook action reward with its type and value.
    /// </summary>
    void on_request_facebook_action_reward_send(FacebookActionRequestPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("ActionType", p_Packet.m_ActionType);
        v_WWWForm.AddField("ActionValue", p_Packet.m_ActionValue);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameFaceBookActionResult, OnFailed);
    }

    /// <summary>
    /// Applies Facebook action rewards. The stored reward info is replaced, then each entry is
    /// applied by type: gold and cash through PriceValueRefresh, ships and wings from ItemInfo01
    /// with their levels, and helper, shield, bomb and nitro from ItemInfo02 with their deck slots.
    /// Open friend and rank popups refresh their reward sprites either way.
    /// </summary>
    void OnGameFaceBookActionResult(string p_data)
    {
        FaceBookActionPacket v_ResultPacket = new FaceBookActionPacket();

        v_ResultPacket = JsonUtility.FromJson<FaceBookActionPacket>(p_data);

        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameFaceBookActionErrorResult(v_ResultPacket.result);
        }
        else
        {
            // Replaced before the rewards are applied, so the popups refreshed at the end read the
            // new reward state.
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserFacebookRewardInfo = v_ResultPacket.UserFacebookRewardInfo;
            bool v_IsRewardValue = true;
            for (int i = 0; i < v_ResultPacket.data.Count; i++)
            {
                // An EMPTY type or a zero value suppresses the popup but does not stop the other
                // entries. For example, gold 100 plus one EMPTY entry adds the gold and shows
                // nothing.
                if (v_ResultPacket.data[i].ItemType.Equals((int)ItemType.EMPTY) || v_ResultPacket.data[i].ItemValue.Equals(0))
                {
                    v_IsRewardValue = false;
                }
                else if (v_ResultPacket.data[i].ItemType == (int)ItemType.GOLD || v_ResultPacket.data[i].ItemType == (int)ItemType.CASH)
                {
                    DontDestroySingleton<data_manager>.instance.PriceValueRefresh((ItemType)v_ResultPacket.data[i].ItemType, v_ResultPacket.data[i].ItemValue);
                }
                else if (v_ResultPacket.data[i].ItemType == (int)ItemType.SHIP)
                {
                    // Ships and wings read ItemInfo01, which carries a level; the other item types
                    // read ItemInfo02.
                    User_ShipData v_Ship = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_ResultPacket.data[i].ItemInfo01.ListSN && x.Index == v_ResultPacket.data[i].ItemInfo01.Index).SingleOrDefault();
                    table_Ship_Info v_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_ResultPacket.data[i].ItemInfo01.Index);
                    if (null != v_Ship)
                    {
                        v_Ship.ListSN = v_ResultPacket.data[i].ItemInfo01.ListSN;
                        v_Ship.Index = v_ResultPacket.data[i].ItemInfo01.Index;
                        v_Ship.Level = v_ResultPacket.data[i].ItemInfo01.Level;
                        v_Ship.Count = v_ResultPacket.data[i].ItemInfo01.Count;
                    }
                    else
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Add(new User_ShipData(v_ResultPacket.data[i].ItemInfo01.ListSN
                                                                                                              , v_ResultPacket.data[i].ItemInfo01.Index
                                                                                                              , v_ResultPacket.data[i].ItemInfo01.Level
                                                                                                              , v_ResultPacket.data[i].ItemInfo01.Count
                                                                                                              , 0
                                                                                                              , 0
                                                                                                              , 0
                                                                                                              , string.Empty
                                                                                                              , 0
                                                                                                              , 0));
                    }

                    // The max-level achievement uses the level from the reward, not the stored
                    // level.
                    if (v_ResultPacket.data[i].ItemInfo01.Level >= v_ShipInfo.MaxLevel)
                    {
                        DontDestroySingleton<GooglePlayManager>.instance.AchievementMarchineUpgradeMax((ItemType)v_ResultPacket.data[i].ItemType, (ClassType)v_ShipInfo.Class);
                    }
                }
                else if (v_ResultPacket.data[i].ItemType == (int)ItemType.WING)
                {
                    User_WingData v_Wing = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_ResultPacket.data[i].ItemInfo01.ListSN && x.Index == v_ResultPacket.data[i].ItemInfo01.Index).SingleOrDefault();
                    table_Wing_Info v_WingInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_ResultPacket.data[i].ItemInfo01.Index);
                    if (null != v_Wing)
                    {
                        v_Wing.ListSN = v_ResultPacket.data[i].ItemInfo01.ListSN;
                        v_Wing.Index = v_ResultPacket.data[i].ItemInfo01.Index;
                        v_Wing.Level = v_ResultPacket.data[i].ItemInfo01.Level;
                        v_Wing.Count = v_ResultPacket.data[i].ItemInfo01.Count;
                    }
                    else
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Add(new User_WingData(v_ResultPacket.data[i].ItemInfo01.ListSN
                                                                                                          , v_ResultPacket.data[i].ItemInfo01.Index
                                                                                                          , v_ResultPacket.data[i].ItemInfo01.Level
                                                                                                          , v_ResultPacket.data[i].ItemInfo01.Count
                                                                                                          , 0
                                                                                                          , 0
                                                                                                          , 0
                                                                                                          , string.Empty
                                                                                                          , 0
                                                                                                          , 0));
                    }

                    if (v_ResultPacket.data[i].ItemInfo01.Level >= v_WingInfo.MaxLevel)
                    {
                        DontDestroySingleton<GooglePlayManager>.instance.AchievementMarchineUpgradeMax((ItemType)v_ResultPacket.data[i].ItemType, (ClassType)v_WingInfo.Class);
                    }
                }
                else if (v_ResultPacket.data[i].ItemType == (int)ItemType.HELPER)
                {
                    // Helpers have no count; an owned helper takes the server's deck slot.
                    User_HelperData v_Helper = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList.Where(x => x.ListSN == v_ResultPacket.data[i].ItemInfo02.ListSN && x.Index == v_ResultPacket.data[i].ItemInfo02.Index).SingleOrDefault();
                    table_Helper_Info v_HelperInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>().get_object<table_Helper_Info>(v_ResultPacket.data[i].ItemInfo02.Index);
                    if (null != v_Helper)
                    {
                        v_Helper.ListSN = v_ResultPacket.data[i].ItemInfo02.ListSN;
                        v_Helper.Index = v_ResultPacket.data[i].ItemInfo02.Index;
                        v_Helper.Deck = v_ResultPacket.data[i].ItemInfo02.Deck;
                    }
                    else
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList.Add(new User_HelperData(v_ResultPacket.data[i].ItemInfo02.ListSN
                                                                                                                , v_ResultPacket.data[i].ItemInfo02.Index
                                                                                                                , v_ResultPacket.data[i].ItemInfo02.Deck
                                                                                                                , string.Empty
                                                                                                                , 0));
                    }
                }
                else if (v_ResultPacket.data[i].ItemType == (int)ItemType.SHIELD)
                {
                    // Shields, bombs and nitro take both count and deck from the server; new
                    // entries are built with count before deck.
                    User_SheildData v_Shield = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList.Where(x => x.ListSN == v_ResultPacket.data[i].ItemInfo02.ListSN && x.Index == v_ResultPacket.data[i].ItemInfo02.Index).SingleOrDefault();
                    table_Shield_Info v_ShieldInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Shield>().get_object<table_Shield_Info>(v_ResultPacket.data[i].ItemInfo02.Index);
                    if (null != v_Shield)
                    {
                        v_Shield.ListSN = v_ResultPacket.data[i].ItemInfo02.ListSN;
                        v_Shield.Index = v_ResultPacket.data[i].ItemInfo02.Index;
                        v_Shield.Deck = v_ResultPacket.data[i].ItemInfo02.Deck;
                        v_Shield.Count = v_ResultPacket.data[i].ItemInfo02.Count;
                    }
                    else
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList.Add(new User_SheildData(v_ResultPacket.data[i].ItemInfo02.ListSN
                                                                                                                , v_ResultPacket.data[i].ItemInfo02.Index
                                                                                                                , v_ResultPacket.data[i].ItemInfo02.Count
                                                                                                                , v_ResultPacket.data[i].ItemInfo02.Deck
                                                                                                                , string.Empty
                                                                                                                , 0));
                    }
                }
                else if (v_ResultPacket.data[i].ItemType == (int)ItemType.BOMB)
                {
                    User_BombData v_Bomb = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList.Where(x => x.ListSN == v_ResultPacket.data[i].ItemInfo02.ListSN && x.Index == v_ResultPacket.data[i].ItemInfo02.Index).SingleOrDefault();
                    table_Bomb_Info v_BombInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bomb>().get_object<table_Bomb_Info>(v_ResultPacket.data[i].ItemInfo02.Index);
                    if (null != v_Bomb)
                    {
                        v_Bomb.ListSN = v_ResultPacket.data[i].ItemInfo02.ListSN;
                        v_Bomb.Index = v_ResultPacket.data[i].ItemInfo02.Index;
                        v_Bomb.Deck = v_ResultPacket.data[i].ItemInfo02.Deck;
                        v_Bomb.Count = v_ResultPacket.data[i].ItemInfo02.Count;
                    }
                    else
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList.Add(new User_BombData(v_ResultPacket.data[i].ItemInfo02.ListSN
                                                                                                              , v_ResultPacket.data[i].ItemInfo02.Index
                                                                                                              , v_ResultPacket.data[i].ItemInfo02.Count
                                                                                                              , v_ResultPacket.data[i].ItemInfo02.Deck
                                                                                                              , string.Empty
                                                                                                              , 0));
                    }
                }
                else if (v_ResultPacket.data[i].ItemType == (int)ItemType.NITRO)
                {
                    User_NitroData v_Nitro = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList.Where(x => x.ListSN == v_ResultPacket.data[i].ItemInfo02.ListSN && x.Index == v_ResultPacket.data[i].ItemInfo02.Index).SingleOrDefault();
                    table_Nitro_Info v_NitroInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Nitro>().get_object<table_Nitro_Info>(v_ResultPacket.data[i].ItemInfo02.Index);
                    if (null != v_Nitro)
                    {
                        v_Nitro.ListSN = v_ResultPacket.data[i].ItemInfo02.ListSN;
                        v_Nitro.Index = v_ResultPacket.data[i].ItemInfo02.Index;
                        v_Nitro.Deck = v_ResultPacket.data[i].ItemInfo02.Deck;
                        v_Nitro.Count = v_ResultPacket.data[i].ItemInfo02.Count;
                    }
                    else
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList.Add(new User_NitroData(v_ResultPacket.data[i].ItemInfo02.ListSN
                                                                                                              , v_ResultPacket.data[i].ItemInfo02.Index
                                                                                                              , v_ResultPacket.data[i].ItemInfo02.Count
                                                                                                              , v_ResultPacket.data[i].ItemInfo02.Deck
                                                                                                              , string.Empty
                                                                                                              , 0));
                    }
                }
            }
            // Shown only when every entry carried a real reward.
            if (v_IsRewardValue)
                NormalSingleton<UIPopupMoneyInfo>.instance.SetPopupMoneyList(v_ResultPacket.data, "Popup_Title_Notice");

            // Only popups that are currently open are refreshed.
            if (NormalSingleton<UIPopupFriend>.instance.isActiveAndEnabled)
            {
                NormalSingleton<UIPopupFriend>.instance.SetRewardSpriteColorReFrash();
            }

            if (NormalSingleton<UIRank>.instance.isActiveAndEnabled)
            { 
                NormalSingleton<UIRank>.instance.SetRewardSpriteColorReFrash();
            }
        }
    }
    #endregion

    #region 소셜 로그인 관련
    /// <summary>
    /// Links or unlinks a social account, using its user id and token.
    /// </summary>
    void on_request_SocialLoginLogout_send(SocialLoginLogoutRequestPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("UserID", p_Packet.m_UserID);
        v_WWWForm.AddField("TokenValue", p_Packet.m_TokenValue);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameSocialLoginLogoutResult, OnFailed);
    }

    /// <summary>
    /// Success only logs; nothing changes locally.
    /// </summary>
    void OnGameSocialLoginLogoutResult(string p_data)
    {
        ServerResponsePacketStruct v_ResultPacket = new ServerResponsePacketStruct();

        v_ResultPacket = JsonUtility.FromJson<ServerResponsePacketStruct>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameSocialLoginLogoutErrorResult(v_ResultPacket.result);
        }
        else
        {
            Debug.Log("OnGameSocialLoginLogoutResult OK");
        }
    }
    #endregion

    #region 공지 상태 관련
    /// <summary>
    /// Asks whether the notice and help pages have news.
    /// </summary>
    void on_request_noticestatus_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameNoticeStatusResult, OnFailed);
    }

    /// <summary>
    /// A positive status sets the matching local key to 1. A zero status leaves any stored value as
    /// it is, so this handler never clears the flags.
    /// </summary>
    void OnGameNoticeStatusResult(string p_data)
    {
        NoticeStatusPacket v_ResultPacket = new NoticeStatusPacket();

        v_ResultPacket = JsonUtility.FromJson<NoticeStatusPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameNoticeStatusErrorResult(v_ResultPacket.result);
        }
        else
        {
            if (0 < v_ResultPacket.data.NoticeStatus)
                game_local_data.set_local_data_int("GameNoticeKey", 1);

            if (0 < v_ResultPacket.data.HelpStatus)
                game_local_data.set_local_data_int("GameHelpKey", 1);
        }
    }
    #endregion

    #region 상점 관련
    /// <summary>
    /// Buys a shop item by index; the effect position is kept for the reply.
    /// </summary>
    void on_request_buyshopitem_send(mm_axf_ShopBuyItem p_BuyItem)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("Index", p_BuyItem.m_ItemIdx);
        m_SuccessPos = p_BuyItem.m_SuccessPos;
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameShopBuyItemResult, OnFailed);
    }

    /// <summary>
    /// On success, plays the buy effect when the shop is open, or the money effect when the item is
    /// gold. It then broadcasts shop_buyitem_refresh with the packet so that listeners apply the
    /// purchase.
    /// </summary>
    void OnGameShopBuyItemResult(string p_data)
    {
        ShopBuyItemPacket v_ResultPacket = new ShopBuyItemPacket();

        v_ResultPacket = JsonUtility.FromJson<ShopBuyItemPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameShopBuyItemErrorResult(v_ResultPacket.result);
        }
        else
        {
            if (NormalSingleton<UIShop>.instance.isActiveAndEnabled)
            {
                // Gold is shown with the money effect; every other item type uses the buy effect.
                if ((int)ItemType.GOLD != v_ResultPacket.data.ItemInfo.ItemType)
                {
                    NormalSingleton<UIShop>.instance.SuccessBuyAction(m_SuccessPos);
                }
                else
                {
                    NormalSingleton<UIShop>.instance.SuccessMoneyAction((ItemType)v_ResultPacket.data.ItemInfo.ItemType, m_SuccessPos);
                }
            }
            else
            {
                string v_IconStr = string.Empty;
                switch ((ItemType)v_ResultPacket.data.ItemInfo.ItemType)
                {
                    case ItemType.SHIP:
                        table_Ship_Info v_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_ResultPacket.data.ItemInfo.Index);
                        v_IconStr = v_ShipInfo.PrefabName;
                        break;
                    case ItemType.WING:
                        table_Wing_Info v_WingInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_ResultPacket.data.ItemInfo.Index);
                        v_IconStr = v_WingInfo.PrefabName;
                        break;
                    case ItemType.HELPER:
                        table_Helper_Info v_HelpInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>().get_object<table_Helper_Info>(v_ResultPacket.data.ItemInfo.Index);
                        v_IconStr = v_HelpInfo.PrefabName;
                        break;
                }

                
            }
            // Sent whether or not the shop is open; this handler does not change the inventory
            // itself.
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_buyitem_refresh, v_ResultPacket, null);
        }
    }

    /// <summary>
    /// Pays to reroll the shop; no form is sent.
    /// </summary>
    void on_request_shop_cash_refresh_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameShopCashRefreshItemResult, OnFailed);
    }

    /// <summary>
    /// On success, replaces both shop tabs, flags both scroll views for refresh and rebuilds them,
    /// then applies the price change.
    /// </summary>
    void OnGameShopCashRefreshItemResult(string p_data)
    {
        ShopCashRefreshItemPacket v_ResultPacket = new ShopCashRefreshItemPacket();

        v_ResultPacket = JsonUtility.FromJson<ShopCashRefreshItemPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameShopCashRefreshItemErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab01 = v_ResultPacket.data.UserShopData.Tab01;
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab02 = v_ResultPacket.data.UserShopData.Tab02;

            UIShopShipScroll v_ShipScroll = NormalSingleton<UIShop>.instance.GetShopGalaxyScroll<UIShopShipScroll>(ItemType.SHIP);
            UIShopWingScroll v_WingScroll = NormalSingleton<UIShop>.instance.GetShopGalaxyScroll<UIShopWingScroll>(ItemType.WING);

            // Both scrolls are flagged, so the one not redrawn now refreshes when it is next
            // shown.
            v_ShipScroll.m_ShopRefresh = true;
            v_WingScroll.m_ShopRefresh = true;

            // The scroll for the visible tab is redrawn only if it is active, and the other tab
            // only rebuilds its data list. With neither tab selected, both lists are rebuilt.
            if (NormalSingleton<UIShop>.instance.m_ShopGalaxyType == UIShop.ShopGalaxyType.Fighter)
            {
                if (v_ShipScroll.isActiveAndEnabled)
                    v_ShipScroll.SetShopScroll();
                v_WingScroll.SetDataList();
            }
            else if (NormalSingleton<UIShop>.instance.m_ShopGalaxyType == UIShop.ShopGalaxyType.Wing)
            {
                if (v_WingScroll.isActiveAndEnabled)
                    v_WingScroll.SetShopScroll();
                v_ShipScroll.SetDataList();
            }
            else
            {
                v_ShipScroll.SetDataList();
                v_WingScroll.SetDataList();
            }

            // The cost is applied through the reply's price info instead of a local calculation.
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh(v_ResultPacket.data.PriceInfo);
        }
    }

    /// <summary>
    /// Refreshes the shop after its timer runs out; the refresh type string is passed through
    /// unchanged.
    /// </summary>
    void on_request_shop_time_refresh_send(string p_RefreshType)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("RefreshType", p_RefreshType);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameShopTimeRefreshItemResult, OnFailed);
    }

    /// <summary>
    /// Works like the cash refresh, but also stores the next init time, clears the shop init flag,
    /// updates the shop badge and restarts the shop timer. There is no price change.
    /// </summary>
    void OnGameShopTimeRefreshItemResult(string p_data)
    {
        ShopTimeRefreshItemPacket v_ResultPacket = new ShopTimeRefreshItemPacket();

        v_ResultPacket = JsonUtility.FromJson<ShopTimeRefreshItemPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameShopTimeRefreshItemErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab01 = v_ResultPacket.data.UserShopData.Tab01;
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab02 = v_ResultPacket.data.UserShopData.Tab02;

            UIShopShipScroll v_ShipScroll = NormalSingleton<UIShop>.instance.GetShopGalaxyScroll<UIShopShipScroll>(ItemType.SHIP);
            UIShopWingScroll v_WingScroll = NormalSingleton<UIShop>.instance.GetShopGalaxyScroll<UIShopWingScroll>(ItemType.WING);

            v_ShipScroll.m_ShopRefresh = true;
            v_WingScroll.m_ShopRefresh = true;

            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.ShopDataInitTime = v_ResultPacket.data.ShopDataInitTime;
            // The flag is cleared before the badge refresh, so the badge reads the new state.
            DontDestroySingleton<data_manager>.instance.m_ShopDataInit = false;
            NormalSingleton<UIMainMenu>.instance.UIShopBadgeCountRefresh(DontDestroySingleton<data_manager>.instance.m_ShopDataInit);
            DontDestroySingleton<data_manager>.instance.ShopInitTimeRefresh(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.ShopDataInitTime);

            // The shop's init display is refreshed only while the shop is showing.
            if (NormalSingleton<UIShop>.instance.isActiveAndEnabled)
                NormalSingleton<UIShop>.instance.ShopDataInitRefresh();


            if (NormalSingleton<UIShop>.instance.m_ShopGalaxyType == UIShop.ShopGalaxyType.Fighter)
            {
                if (v_ShipScroll.isActiveAndEnabled)
                    v_ShipScroll.SetShopScroll();
                v_WingScroll.SetDataList();
            }
            else if (NormalSingleton<UIShop>.instance.m_ShopGalaxyType == UIShop.ShopGalaxyType.Wing)
            {
                if (v_WingScroll.isActiveAndEnabled)
                    v_WingScroll.SetShopScroll();
                v_ShipScroll.SetDataList();
            }
            else
            {
                v_ShipScroll.SetDataList();
                v_WingScroll.SetDataList();
            }
        }
    }
    #endregion

    #region 머신 강화
    /// <summary>
    /// Upgrades a ship or wing with chips, sending the target index, the item type and the serial
    /// of the item to upgrade.
    /// </summary>
    void on_request_shop_chip_upgrade_send(ChipUpgradeSendPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("Index", p_Packet.m_Index);
        v_WWWForm.AddField("ItemType", p_Packet.m_ItemType);
        v_WWWForm.AddField("UpgradeListSN", p_Packet.m_UpgradeListSN);

        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameShopChipUpgradeResult, OnFailed);
    }

    /// <summary>
    /// On success, closes the ticket popup and updates the upgraded ship (item type SHIP) or wing
    /// (any other type) by ListSN and Index. It shows the level-up popup and records the
    /// achievement at max level, then applies the price change. An item not found locally gets no
    /// popup, but the price change still applies.
    /// </summary>
    void OnGameShopChipUpgradeResult(string p_data)
    {
        ShopChipUpgradePacket v_Packet = new ShopChipUpgradePacket();

        v_Packet = JsonUtility.FromJson<ShopChipUpgradePacket>(p_data);

        if (1 < v_Packet.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_Packet, null);
            OnGameShopChipUpgradeErrorResult(v_Packet.result);
        }
        else
        {
            NormalSingleton<UIPopupTicket>.instance.OnExitButtonClick();

            if (v_Packet.data.ItemType == (int)ItemType.SHIP)
            {
                User_ShipData v_Ship = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_Packet.data.UpgradeInfo.ListSN && x.Index == v_Packet.data.UpgradeInfo.Index).SingleOrDefault();
                if (null != v_Ship)
                {
                    v_Ship.ListSN = v_Packet.data.UpgradeInfo.ListSN;
                    v_Ship.Index = v_Packet.data.UpgradeInfo.Index;
                    v_Ship.Level = v_Packet.data.UpgradeInfo.Level;
                    v_Ship.Count = v_Packet.data.UpgradeInfo.Count;

                    table_Ship_Info v_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_Packet.data.UpgradeInfo.Index);
                    // The level-up popup here has no close action, unlike the material upgrade,
                    // which redraws the deck.
                    NormalSingleton<UIPopupLevelUp>.instance.SetPopupLevelUp(v_ShipInfo.PrefabName, v_ShipInfo.NameTextKey, v_Packet.data.UpgradeInfo.Level, v_ShipInfo.TypeTextKey, v_ShipInfo.ClassTextKey, null);

                    if (v_Packet.data.UpgradeInfo.Level >= v_ShipInfo.MaxLevel)
                    {
                        DontDestroySingleton<GooglePlayManager>.instance.AchievementMarchineUpgradeMax((ItemType)v_Packet.data.ItemType, (ClassType)v_ShipInfo.Class);
                    }
                }
            }
            else
            {
                User_WingData v_Wing = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_Packet.data.UpgradeInfo.ListSN && x.Index == v_Packet.data.UpgradeInfo.Index).SingleOrDefault();
                if (null != v_Wing)
                {
                    v_Wing.ListSN = v_Packet.data.UpgradeInfo.ListSN;
                    v_Wing.Index = v_Packet.data.UpgradeInfo.Index;
                    v_Wing.Level = v_Packet.data.UpgradeInfo.Level;
                    v_Wing.Count = v_Packet.data.UpgradeInfo.Count;

                    table_Wing_Info v_WingInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_Packet.data.UpgradeInfo.Index);
                    NormalSingleton<UIPopupLevelUp>.instance.SetPopupLevelUp(v_WingInfo.PrefabName, v_WingInfo.NameTextKey, v_Packet.data.UpgradeInfo.Level, v_WingInfo.TypeTextKey, v_WingInfo.ClassTextKey, null);

                    if (v_Packet.data.UpgradeInfo.Level >= v_WingInfo.MaxLevel)
                    {
                        DontDestroySingleton<GooglePlayManager>.instance.AchievementMarchineUpgradeMax((ItemType)v_Packet.data.ItemType, (ClassType)v_WingInfo.Class);
                    }
                }
            }

            DontDestroySingleton<data_manager>.instance.PriceValueRefresh(v_Packet.data.PriceInfo);
        }
    }
    #endregion

    #region 강화 소재로 강화하기
    /// <summary>
    /// Levels up an item by consuming a material, sending the material's serial and the item type.
    /// </summary>
    void on_request_deck_upgrade_send(DeckUpgradeSendPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("LevelUpItemListSN", p_Packet.m_LevelUpItemListSN);
        v_WWWForm.AddField("ItemType", p_Packet.m_ItemType);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameDeckUpgradeResult, OnFailed);
    }

    /// <summary>
    /// On success, closes the ship or wing info popup, updates the item and shows a level-up popup
    /// that redraws the deck when closed. It then updates the deck badge, reloads missions and
    /// applies the price change.
    /// </summary>
    void OnGameDeckUpgradeResult(string p_data)
    {
        DeckUpgradePacket v_Packet = new DeckUpgradePacket();

        v_Packet = JsonUtility.FromJson<DeckUpgradePacket>(p_data);

        if (1 < v_Packet.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_Packet, null);
            OnGameDeckUpgradeErrorResult(v_Packet.result);
        }
        else
        {
            if (v_Packet.data.ItemType == (int)ItemType.SHIP)
            {
                NormalSingleton<UIPopupMachineInfo>.instance.OnExitButton();

                User_ShipData v_Ship = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_Packet.data.LevelUpInfo.ListSN && x.Index == v_Packet.data.LevelUpInfo.Index).SingleOrDefault();
                if (null != v_Ship)
                {
                    v_Ship.ListSN = v_Packet.data.LevelUpInfo.ListSN;
                    v_Ship.Index = v_Packet.data.LevelUpInfo.Index;
                    v_Ship.Level = v_Packet.data.LevelUpInfo.Level;
                    v_Ship.Count = v_Packet.data.LevelUpInfo.Count;

                    table_Ship_Info v_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_Packet.data.LevelUpInfo.Index);

                    NormalSingleton<UIPopupLevelUp>.instance.SetPopupLevelUp(v_ShipInfo.PrefabName, v_ShipInfo.NameTextKey, v_Packet.data.LevelUpInfo.Level, v_ShipInfo.TypeTextKey, v_ShipInfo.ClassTextKey, () => NormalSingleton<UIDeck>.instance.Reflash());

                    if (v_Packet.data.LevelUpInfo.Level >= v_ShipInfo.MaxLevel)
                    {
                        DontDestroySingleton<GooglePlayManager>.instance.AchievementMarchineUpgradeMax((ItemType)v_Packet.data.ItemType, (ClassType)v_ShipInfo.Class);
                    }
                }
            }
            else
            {
                NormalSingleton<UIPopupWingInfo>.instance.OnExitButton();
                User_WingData v_Wing = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_Packet.data.LevelUpInfo.ListSN && x.Index == v_Packet.data.LevelUpInfo.Index).SingleOrDefault();
                if (null != v_Wing)
                {
                    v_Wing.ListSN = v_Packet.data.LevelUpInfo.ListSN;
                    v_Wing.Index = v_Packet.data.LevelUpInfo.Index;
                    v_Wing.Level = v_Packet.data.LevelUpInfo.Level;
                    v_Wing.Count = v_Packet.data.LevelUpInfo.Count;

                    table_Wing_Info v_WingInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_Packet.data.LevelUpInfo.Index);

                    NormalSingleton<UIPopupLevelUp>.instance.SetPopupLevelUp(v_WingInfo.PrefabName, v_WingInfo.NameTextKey, v_Packet.data.LevelUpInfo.Level, v_WingInfo.TypeTextKey, v_WingInfo.ClassTextKey, () => NormalSingleton<UIDeck>.instance.Reflash());

                    if (v_Packet.data.LevelUpInfo.Level >= v_WingInfo.MaxLevel)
                    {
                        DontDestroySingleton<GooglePlayManager>.instance.AchievementMarchineUpgradeMax((ItemType)v_Packet.data.ItemType, (ClassType)v_WingInfo.Class);
                    }
                }
            }

            NormalSingleton<UIMainMenu>.instance.UIDeckBadgeCountRefresh();
            // Requests missions with load type 0, so only the mission badge is refreshed. Sending
            // through MessageManager gives this request its own endpoint and URL, replacing the
            // shared ones.
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_mission_list_load, new mm_axf_MissionLoad(0), null);
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh(v_Packet.data.PriceInfo);
        }
    }
    #endregion

    #region 기체 바꾸기
    /// <summary>
    /// Equips an item into a deck slot; the reply is passed to the deck UI, which swaps the items.
    /// </summary>
    void on_request_deck_equip_send(DeckEquipSendPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("ItemType", p_Packet.m_ItemType);
        v_WWWForm.AddField("ListSN", p_Packet.m_ListSN);
        v_WWWForm.AddField("Deck", p_Packet.m_Deck);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameDeckEquipSendResult, OnFailed);
    }

    void OnGameDeckEquipSendResult(string p_data)
    {
        DeckEquipPacket v_ResultPacket = new DeckEquipPacket();

        v_ResultPacket = JsonUtility.FromJson<DeckEquipPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameDeckEquipSendErrorResult(v_ResultPacket.result);
        }
        else
        {
            NormalSingleton<UIDeck>.instance.DeckInvenEquipItemChange(v_ResultPacket);
        }
    }

    /// <summary>
    /// Removes an item from the deck; the reply uses the same packet type as equip.
    /// </summary>
    void on_request_deck_clear_send(DeckClearSendPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("ItemType", p_Packet.m_ItemType);
        v_WWWForm.AddField("ListSN", p_Packet.m_ListSN);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameDeckClearSendResult, OnFailed);
    }

    void OnGameDeckClearSendResult(string p_data)
    {
        DeckEquipPacket v_ResultPacket = new DeckEquipPacket();

        v_ResultPacket = JsonUtility.FromJson<DeckEquipPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameDeckClearSendErrorResult(v_ResultPacket.result);
        }
        else
        {
            NormalSingleton<UIDeck>.instance.DeckInvenClearItemChange(v_ResultPacket);
        }
    }
    #endregion

    #region 최대 레벨 보상
    /// <summary>
    /// Claims the reward for a ship or wing at max level. The item's serial and type are kept
    /// because the reply handler identifies the item from them.
    /// </summary>
    void on_request_maxlevel_reward__send(MaxLevelRewardRequestPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        m_MaxLevelListSN = p_Packet.m_ItemListSN;
        m_MaxLevelItemType = p_Packet.m_ItemType;
        v_WWWForm.AddField("ItemListSN", p_Packet.m_ItemListSN);
        v_WWWForm.AddField("ItemType", p_Packet.m_ItemType);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameMaxlevelRewardSendResult, OnFailed);
    }

    /// <summary>
    /// Hides the indicator first. On success it adds the reward, shows a gold or ruby popup with
    /// the amount and flags the ship or wing as rewarded. It then refreshes the deck, the badges,
    /// and the synthesis list if it is open.
    /// </summary>
    void OnGameMaxlevelRewardSendResult(string p_data)
    {
        MaxlevelRewardPacket v_ResultPacket = new MaxlevelRewardPacket();

        v_ResultPacket = JsonUtility.FromJson<MaxlevelRewardPacket>(p_data);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameMaxlevelRewardErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh((ItemType)v_ResultPacket.data.RewardItemType, v_ResultPacket.data.RewardItemValue);

            // Cleared first because the builder still holds this request's URL.
            m_StrBuilder.Remove(0, m_StrBuilder.Length);

            // Any type other than GOLD uses the ruby icon and text. For example, GOLD with value
            // 500 gives the gold icon and the Contents_Cupon_GetGold text with 500 in place of
            // {0}.
            string v_Icon = v_ResultPacket.data.RewardItemType == (int)(ItemType.GOLD) ? "Ui_Icon_Gold02" : "Ui_Icon_Ruby02";
            string v_Text = v_ResultPacket.data.RewardItemType == (int)(ItemType.GOLD) ? m_StrBuilder.AppendFormat(m_TextLocalManager.GetLocalizeText("Contents_Cupon_GetGold"), v_ResultPacket.data.RewardItemValue).ToString() : m_StrBuilder.AppendFormat(m_TextLocalManager.GetLocalizeText("Contents_Cupon_GetRuby"), v_ResultPacket.data.RewardItemValue).ToString();
            NormalSingleton<UIPopupMoneyInfo>.instance.SetPopupMoneyInfo(v_Icon, "Popup_Title_Notice", v_Text, null);

            if (m_MaxLevelItemType == (int)ItemType.SHIP)
            {
                NormalSingleton<UIPopupMachineInfo>.instance.OnExitButton();

                // The item is found by the saved ListSN alone; the saved type chooses the list.
                User_ShipData v_Ship = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Where(x => x.ListSN == m_MaxLevelListSN).SingleOrDefault();
                if (null != v_Ship)
                {
                    v_Ship.RewardMaxLevel = 1;
                }
            }
            else if (m_MaxLevelItemType == (int)ItemType.WING)
            {
                User_WingData v_Wing = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Where(x => x.ListSN == m_MaxLevelListSN).SingleOrDefault();
                if (null != v_Wing)
                {
                    v_Wing.RewardMaxLevel = 1;
                }
            }

            NormalSingleton<UIMainMenu>.instance.UIDeckBadgeCountRefresh();
            NormalSingleton<UIDeck>.instance.Reflash();

            // The synthesis list shows reward state too, so it is redrawn only if it is open.
            if (NormalSingleton<UISynthesis>.instance.isActiveAndEnabled)
                NormalSingleton<UISynthesis>.instance.RefrashList();
        }
    }
    #endregion

    #region 경험치 이벤트 이벤트
    /// <summary>
    /// Claims the free experience event. Unlike most requests, this one shows the load indicator
    /// itself.
    /// </summary>
    void on_request_event_experience_send()
    {
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_use, null, null);
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameEventExperienceSendResult, OnFailed);
    }

    /// <summary>
    /// Hides the indicator before parsing, so every reply clears it. On success it marks the event
    /// as used. Then, for each granted helper, ship or wing with Index above 0, it unequips all
    /// items of that type and drops the item named by DeleteListSN (ships and wings only). It then
    /// finds or adds the granted item and puts it in the deck's first slot.
    /// </summary>
    void OnGameEventExperienceSendResult(string p_data)
    {
        ExperienceSendPacket v_ResultPacket = new ExperienceSendPacket();
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);

        v_ResultPacket = JsonUtility.FromJson<ExperienceSendPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameEventExperienceSendErrorResult(v_ResultPacket.result);
        }
        else
        {
            // Marking the event as used locally keeps the offer from showing again before the next
            // user data reload.
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.ExperienceFree = 1;

            ClientGameAccessPacket v_Info = DontDestroySingleton<data_manager>.instance.user_info;
            if(null != v_ResultPacket.data.UserHelperInfo && 0 < v_ResultPacket.data.UserHelperInfo.Index)
            {
                // Every helper is unequipped first, so only the granted helper ends up in the
                // deck.
                for(int i=0; i < v_Info.m_UserData.data.UserHelperList.Count; i++)
                {
                    v_Info.m_UserData.data.UserHelperList[i].Deck = 0;
                }

                User_HelperData v_Helper = v_Info.m_UserData.data.UserHelperList.Where(x => x.ListSN == v_ResultPacket.data.UserHelperInfo.ListSN && x.Index == v_ResultPacket.data.UserHelperInfo.Index).FirstOrDefault();
                if(null == v_Helper)
                {
                    v_Helper = new User_HelperData(v_ResultPacket.data.UserHelperInfo.ListSN
                                                 , v_ResultPacket.data.UserHelperInfo.Index
                                                 , v_ResultPacket.data.UserHelperInfo.Deck
                                                 , v_ResultPacket.data.UserHelperInfo.ExpireTime
                                                 , v_ResultPacket.data.UserHelperInfo.FreeType);

                    v_Info.m_UserData.data.UserHelperList.Add(v_Helper);

                }

                NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipHelperArr[0] = v_Helper;
            }
            if (null != v_ResultPacket.data.UserShipInfo && 0 < v_ResultPacket.data.UserShipInfo.Index)
            {
                for (int i = 0; i < v_Info.m_UserData.data.UserShipList.Count; i++)
                {
                    v_Info.m_UserData.data.UserShipList[i].Deck = 0;
                }

                // The removal happens before the lookup, so if DeleteListSN equals the granted
                // ListSN, the granted ship is rebuilt from the reply.
                User_ShipData v_Ship = v_Info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_ResultPacket.data.UserShipInfo.DeleteListSN).FirstOrDefault();
                if (null != v_Ship)
                {
                    v_Info.m_UserData.data.UserShipList.Remove(v_Ship);
                }
                    
                v_Ship = v_Info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_ResultPacket.data.UserShipInfo.ListSN && x.Index == v_ResultPacket.data.UserShipInfo.Index).FirstOrDefault();
                if (null != v_Ship)
                {
                    // An owned ship takes only the new count; its level and deck stay as they
                    // were.
                    v_Ship.Count = v_ResultPacket.data.UserShipInfo.Count;
                }
                else
                {
                    v_Ship = new User_ShipData(v_ResultPacket.data.UserShipInfo.ListSN
                                             , v_ResultPacket.data.UserShipInfo.Index
                                             , v_ResultPacket.data.UserShipInfo.Level
                                             , v_ResultPacket.data.UserShipInfo.Count
                                             , v_ResultPacket.data.UserShipInfo.Deck
                                             , v_ResultPacket.data.UserShipInfo.BuyCount
                                             , v_ResultPacket.data.UserShipInfo.RewardMaxLevel
                                             , v_ResultPacket.data.UserShipInfo.ExpireTime
                                             , v_ResultPacket.data.UserShipInfo.FreeType
                                             , v_ResultPacket.data.UserShipInfo.PlayCount);

                    v_Info.m_UserData.data.UserShipList.Add(v_Ship);
                }

                // Slot 0 of the deck's current ship array now refers to the same object that is
                // stored in user data.
                NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipShipArr[0] = v_Ship;
            }
            if (null != v_ResultPacket.data.UserWingInfo && 0 < v_ResultPacket.data.UserWingInfo.Index)
            {
                for (int i = 0; i < v_Info.m_UserData.data.UserWingList.Count; i++)
                {
                    v_Info.m_UserData.data.UserWingList[i].Deck = 0;
                }

                // Wings follow the same remove, find-or-add and equip steps as ships.
                User_WingData v_Wing = v_Info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_ResultPacket.data.UserWingInfo.DeleteListSN).FirstOrDefault();
                if (null != v_Wing)
                {
                    v_Info.m_UserData.data.UserWingList.Remove(v_Wing);
                }
                    
                v_Wing = v_Info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_ResultPacket.data.UserWingInfo.ListSN && x.Index == v_ResultPacket.data.UserWingInfo.Index).FirstOrDefault();
                if (null != v_Wing)
                {
                    v_Wing.Count = v_ResultPacket.data.UserWingInfo.Count;
                }
                else
                {
                    v_Wing = new User_WingData(v_ResultPacket.data.UserWingInfo.ListSN
                                             , v_ResultPacket.data.UserWingInfo.Index
                                             , v_ResultPacket.data.UserWingInfo.Level
                                             , v_ResultPacket.data.UserWingInfo.Count
                                             , v_ResultPacket.data.UserWingInfo.Deck
                                             , v_ResultPacket.data.UserWingInfo.BuyCount
                                             , v_ResultPacket.data.UserWingInfo.RewardMaxLevel
                                             , v_ResultPacket.data.UserWingInfo.ExpireTime
                                             , v_ResultPacket.data.UserWingInfo.FreeType
                                             , v_ResultPacket.data.UserShipInfo.PlayCount);

                    v_Info.m_UserData.data.UserWingList.Add(v_Wing);
                }

                NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipWingArr[0] = v_Wing;
            }
            NormalSingleton<UIBattle>.instance.FreeExperienceCheckRefrash();
            // The popup is built from the whole reply packet and titled with the event text key.
            NormalSingleton<UIPopupMoneyInfo>.instance.SetPopupMoneyList(v_ResultPacket, "Event_FreeExperience");
        }
    }

    /// <summary>
    /// Extends a free experience item by purchase; the deck upgrade packet's LevelUpItemListSN is
    /// sent as ListSN.
    /// </summary>
    void on_request_event_experience_buy(DeckUpgradeSendPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("ItemType", p_Packet.m_ItemType);
        v_WWWForm.AddField("ListSN", p_Packet.m_LevelUpItemListSN);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameEventExperienceBuyResult, OnFailed);
    }

    /// <summary>
    /// On success, finds the ship, wing or helper by ListSN alone and updates its free type and
    /// expiry. A popup with its prefab icon appears only when the item was found. The price change,
    /// deck redraw and badge refresh run in every success case.
    /// </summary>
    void OnGameEventExperienceBuyResult(string p_data)
    {
        ExperienceBuyPacket v_Packet = new ExperienceBuyPacket();

        v_Packet = JsonUtility.FromJson<ExperienceBuyPacket>(p_data);

        if (1 < v_Packet.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_Packet, null);
            OnGameEventExperienceBuyErrorResult(v_Packet.result);
        }
        else
        {
            ClientGameAccessPacket v_Info = DontDestroySingleton<data_manager>.instance.user_info;
            string v_IconStr = string.Empty;
            bool isRefresh = false;
            switch ((ItemType)v_Packet.data.ItemInfo.ItemType)
            {
                case ItemType.SHIP:
                    User_ShipData v_Ship = v_Info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_Packet.data.ItemInfo.ListSN).FirstOrDefault();
                    if (null != v_Ship)
                    {
                        v_Ship.FreeType = v_Packet.data.ItemInfo.FreeType;
                        v_Ship.ExpireTime = v_Packet.data.ItemInfo.ExpireTime;
                        table_Ship_Info v_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_Ship.Index);
                        v_IconStr = v_ShipInfo.PrefabName;
                        isRefresh = true;
                    }
                    break;

                case ItemType.WING:
                    User_WingData v_Wing = v_Info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_Packet.data.ItemInfo.ListSN).FirstOrDefault();
                    if (null != v_Wing)
                    {
                        v_Wing.FreeType = v_Packet.data.ItemInfo.FreeType;
                        v_Wing.ExpireTime = v_Packet.data.ItemInfo.ExpireTime;
                        table_Wing_Info v_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_Wing.Index);
                        v_IconStr = v_ShipInfo.PrefabName;
                        isRefresh = true;
                    }
                    break;

                case ItemType.HELPER:
                    User_HelperData v_Helper = v_Info.m_UserData.data.UserHelperList.Where(x => x.ListSN == v_Packet.data.ItemInfo.ListSN).FirstOrDefault();
                    if(null != v_Helper)
                    {
                        v_Helper.FreeType = v_Packet.data.ItemInfo.FreeType;
                        v_Helper.ExpireTime = v_Packet.data.ItemInfo.ExpireTime;
                        table_Helper_Info v_ShipInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>().get_object<table_Helper_Info>(v_Helper.Index);
                        v_IconStr = v_ShipInfo.PrefabName;
                        isRefresh = true;
                    }
                    break;
            }

            if (isRefresh)
                NormalSingleton<UIPopupMoneyInfo>.instance.SetPopupMoneyInfo(v_IconStr, "Popup_Title_Notice", DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Common_Buy"), null);
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh(v_Packet.data.PriceInfo);
            NormalSingleton<UIDeck>.instance.Reflash();
            NormalSingleton<UIMainMenu>.instance.UIDeckBadgeCountRefresh();
        }
    }

    /// <summary>
    /// Confirms the end of the experience event; no form is sent.
    /// </summary>
    void on_request_event_experience_confirm()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameEventExperienceConfirmResult, OnFailed);
    }

    /// <summary>
    /// The reply is parsed as a notice status packet, but only its result is used; success reloads
    /// all user data.
    /// </summary>
    void OnGameEventExperienceConfirmResult(string p_data)
    {
        NoticeStatusPacket v_ResultPacket = new NoticeStatusPacket();

        v_ResultPacket = JsonUtility.FromJson<NoticeStatusPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameEventExperienceConfirmErrorResult(v_ResultPacket.result);
        }
        else
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_user_access_data_all, null, null);
        }
    }
    #endregion

    #region 별 에너지 구매
    /// <summary>
    /// Buys planet stamina by item index and keeps the effect position.
    /// </summary>
    void on_request_planet_stamina_buy(mm_axf_ShopBuyItem p_Item)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("Index", p_Item.m_ItemIdx);
        m_SuccessPos = p_Item.m_SuccessPos;
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGamePlanetStaminaBuyResult, OnFailed);
    }

    /// <summary>
    /// On success, plays the energy effect, adds the bought stamina, applies the price change and
    /// redraws resources. Reaching the default stamina stops recovery: for example, with a default
    /// of 5, stamina 1 plus 4 bought gives 5, so the timer and the cooldown go to 0.
    /// </summary>
    void OnGamePlanetStaminaBuyResult(string p_data)
    {
        PlanetStaminaBuyPacket v_ResultPacket = new PlanetStaminaBuyPacket();

        v_ResultPacket = JsonUtility.FromJson<PlanetStaminaBuyPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGamePlanetStaminaBuyErrorResult(v_ResultPacket.result);
        }
        else
        {
            NormalSingleton<UIPopupPlanetShop>.instance.SuccessEnergyAction(m_SuccessPos);

            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina += v_ResultPacket.data.PlanetStamina;
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh(v_ResultPacket.data.PriceInfo);
            NormalSingleton<UIResources>.instance.Reflash();

            if (DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina >= DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.PlanetDefaultStamina)
            {
                DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(0);
                DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime = 0;
            }
        }
    }
    #endregion

    #region 별 에너지 사용
    /// <summary>
    /// Claims stamina that has recovered over time; no form is sent.
    /// </summary>
    void on_request_planet_stamina_charge()
    {
        Debug.Log("on_request_planet_stamina_charge = " + m_TempServerURL );
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGamePlanetStaminaChargeResult, OnFailed);
    }

    /// <summary>
    /// On success, adds the charged stamina and replaces the cooldown with the server's value. A
    /// positive cooldown restarts the timer with it; zero or less stops the timer. Resources are
    /// redrawn only in the lobby.
    /// </summary>
    void OnGamePlanetStaminaChargeResult(string p_data)
    {
        PlanetStaminaChargePacket v_ResultPacket = new PlanetStaminaChargePacket();

        v_ResultPacket = JsonUtility.FromJson<PlanetStaminaChargePacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGamePlanetStaminaChargeErrorResult(v_ResultPacket.result);
        }
        else
        {
            Debug.Log("OnGamePlanetStaminaChargeResult PlanetStaminaCooltime = " + v_ResultPacket.data.PlanetStaminaCooltime);
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStamina += v_ResultPacket.data.ChargePlanetStamina;
            DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime = v_ResultPacket.data.PlanetStaminaCooltime;

            if(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime > 0)
                DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.PlanetStaminaCooltime);
            else
                DontDestroySingleton<data_manager>.instance.EnergyInitTimeRefresh(0);

            if (string.Equals(GallgUtility.GetCurrentSceneName(), "LobbyScene"))
            {
                NormalSingleton<UIResources>.instance.Reflash();
            }
        }
    }
    #endregion

    #region 부스터 구입
    /// <summary>
    /// Buys a booster by item index and keeps the effect position.
    /// </summary>
    void on_request_booster_item_buy(mm_axf_ShopBuyItem p_Item)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("Index", p_Item.m_ItemIdx);
        m_SuccessPos = p_Item.m_SuccessPos;
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameBoosterItemBuyResult, OnFailed);
    }

    /// <summary>
    /// On success, adds the bought booster to the list unless the list already contains it, plays
    /// the effect and rebuilds the booster timers. It updates the battle screen's timer if that
    /// screen is showing, then applies the price change.
    /// </summary>
    void OnGameBoosterItemBuyResult(string p_data)
    {
        BoosterItemBuyPacket v_ResultPacket = new BoosterItemBuyPacket();

        v_ResultPacket = JsonUtility.FromJson<BoosterItemBuyPacket>(p_data);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnGameBoosterItemBuyErrorResult(v_ResultPacket.result);
        }
        else
        {
            if (!DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBoosterList.Contains(v_ResultPacket.data.BuyItemInfo))
                DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBoosterList.Add(v_ResultPacket.data.BuyItemInfo);

            NormalSingleton<UIPopupPlanetShop>.instance.SuccessBuyAction(m_SuccessPos);
            // Booster timers are rebuilt after the list changes, so the new booster is included.
            DontDestroySingleton<data_manager>.instance.BoosterInitRefresh();

            if (NormalSingleton<UIBattle>.instance.isActiveAndEnabled)
            {
                NormalSingleton<UIBattle>.instance.BoosterTimeRefresh();
            }
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh(v_ResultPacket.data.PriceInfo);
        }
    }
    #endregion

    #region 소재와 아이템 합성
    /// <summary>
    /// Composes items of one type from up to four materials, one serial per grade.
    /// </summary>
    void on_request_compose(ComposeRequestPacket p_Packet)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("ItemType", p_Packet.m_ItemType);
        v_WWWForm.AddField("NormalListSN", p_Packet.m_NormalListSN);
        v_WWWForm.AddField("RareListSN", p_Packet.m_RareListSN);
        v_WWWForm.AddField("UniqueListSN", p_Packet.m_UniqueListSN);
        v_WWWForm.AddField("LegendListSN", p_Packet.m_LegendListSN);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameComposeResult, OnFailed);
    }

    /// <summary>
    /// Applies a compose for ships (item type SHIP) or otherwise wings. Each consumed serial in
    /// DeleteList is removed, and its prefab name is kept by position for the popup. The result is
    /// then merged by ListSN and Index or added, and shown in the synthesis popup. Finally the
    /// synthesis screen is reset for the selected type and the price change applies.
    /// </summary>
    void OnGameComposeResult(string p_data)
    {
        ComposePacket v_Packet = new ComposePacket();

        v_Packet = JsonUtility.FromJson<ComposePacket>(p_data);

        if (1 < v_Packet.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_Packet, null);
            OnGameComposeErrorResult(v_Packet.result);
        }
        else
        {
            if (v_Packet.data.ItemType == (int)(ItemType.SHIP))
            {
                for (int i = 0; i < v_Packet.data.DeleteList.Length; i++)
                {
                    User_ShipData v_Ship = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_Packet.data.DeleteList[i]).SingleOrDefault();
                    if (v_Ship.Deck == 1)
                    {
                        // Deck 1 on any consumed item carries over to the composed item before it
                        // is stored.
                        v_Packet.data.ComposeItemInfo.Deck = 1;
                    }
                    // Position i of m_TempStr matches position i of DeleteList.
                    m_TempStr[i] = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_Ship.Index).PrefabName;
                    if (null != v_Ship)
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Remove(v_Ship);
                    }
                }

                User_ShipData v_CompoundShip = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Where(x => x.ListSN == v_Packet.data.ComposeItemInfo.ListSN && x.Index == v_Packet.data.ComposeItemInfo.Index).SingleOrDefault();
                // An existing entry takes every field from the reply, including the deck value set
                // above.
                if (null != v_CompoundShip)
                {
                    v_CompoundShip.ListSN = v_Packet.data.ComposeItemInfo.ListSN;
                    v_CompoundShip.Index = v_Packet.data.ComposeItemInfo.Index;
                    v_CompoundShip.Level = v_Packet.data.ComposeItemInfo.Level;
                    v_CompoundShip.Count = v_Packet.data.ComposeItemInfo.Count;
                    v_CompoundShip.Deck = v_Packet.data.ComposeItemInfo.Deck;
                    v_CompoundShip.BuyCount = v_Packet.data.ComposeItemInfo.BuyCount;
                    v_CompoundShip.PlayCount = v_Packet.data.ComposeItemInfo.PlayCount;
                }
                else
                {
                    v_CompoundShip = new User_ShipData(v_Packet.data.ComposeItemInfo.ListSN
                        , v_Packet.data.ComposeItemInfo.Index
                        , v_Packet.data.ComposeItemInfo.Level
                        , v_Packet.data.ComposeItemInfo.Count
                        , v_Packet.data.ComposeItemInfo.Deck
                        , v_Packet.data.ComposeItemInfo.BuyCount
                        , v_Packet.data.ComposeItemInfo.PlayCount
                        , string.Empty
                        , 0
                        , 0);

                    DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Add(v_CompoundShip);

                }
                // The popup shows the result's level and the names of the consumed items.
                table_Ship_Info v_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_CompoundShip.Index);
                NormalSingleton<UIPopupSynthesis>.instance.SetPopupSynthesis(v_Info.PrefabName, v_Info.NameTextKey, v_CompoundShip.Level, v_Info.TypeTextKey, v_Info.ClassTextKey, m_TempStr, null);
            }
            else
            {
                for (int i = 0; i < v_Packet.data.DeleteList.Length; i++)
                {
                    User_WingData v_Wing = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_Packet.data.DeleteList[i]).SingleOrDefault();
                    if (v_Wing.Deck == 1)
                    {
                        v_Packet.data.ComposeItemInfo.Deck = 1;
                    }
                    m_TempStr[i] = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_Wing.Index).PrefabName;
                    if (null != v_Wing)
                    {
                        DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Remove(v_Wing);
                    }
                }

                User_WingData v_CompoundWing = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Where(x => x.ListSN == v_Packet.data.ComposeItemInfo.ListSN && x.Index == v_Packet.data.ComposeItemInfo.Index).SingleOrDefault();
                if (null != v_CompoundWing)
                {
                    v_CompoundWing.ListSN = v_Packet.data.ComposeItemInfo.ListSN;
                    v_CompoundWing.Index = v_Packet.data.ComposeItemInfo.Index;
                    v_CompoundWing.Level = v_Packet.data.ComposeItemInfo.Level;
                    v_CompoundWing.Count = v_Packet.data.ComposeItemInfo.Count;
                    v_CompoundWing.Deck = v_Packet.data.ComposeItemInfo.Deck;
                    v_CompoundWing.BuyCount = v_Packet.data.ComposeItemInfo.BuyCount;
                    v_CompoundWing.PlayCount = v_Packet.data.ComposeItemInfo.PlayCount;
                }
                else
                {
                    v_CompoundWing = new User_WingData(v_Packet.data.ComposeItemInfo.ListSN
                        , v_Packet.data.ComposeItemInfo.Index
                        , v_Packet.data.ComposeItemInfo.Level
                        , v_Packet.data.ComposeItemInfo.Count
                        , v_Packet.data.ComposeItemInfo.Deck
                        , v_Packet.data.ComposeItemInfo.BuyCount
                        , v_Packet.data.ComposeItemInfo.PlayCount
                        , string.Empty
                        , 0
                        , 0);


                    DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Add(v_CompoundWing);
                }
                table_Wing_Info v_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_CompoundWing.Index);
                NormalSingleton<UIPopupSynthesis>.instance.SetPopupSynthesis(v_Info.PrefabName, v_Info.NameTextKey, v_CompoundWing.Level, v_Info.TypeTextKey, v_Info.ClassTextKey, m_TempStr, null);
            }

            // The data for the selected type is rebuilt before the tab is selected, and the hero
            // and selection lists are reset after it.
            NormalSingleton<UISynthesis>.instance.TuningTypeDataInit(NormalSingleton<UISynthesis>.instance.SelectType);
            NormalSingleton<UISynthesis>.instance.SelectTab(NormalSingleton<UISynthesis>.instance.SelectType);
            NormalSingleton<UISynthesis>.instance.HeroDataInit();
            NormalSingleton<UISynthesis>.instance.SelectItemListInit();
            DontDestroySingleton<data_manager>.instance.PriceValueRefresh(v_Packet.data.PriceInfo);
        }
    }
    #endregion

    #region 명예의 전당 시스템
    /// <summary>
    /// Fetches the hall of fame list; the reply goes straight to the battle screen.
    /// </summary>
    void on_request_honor_rank_list_send()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnGameHonorRankListResult, OnFailed);
    }

    void OnGameHonorRankListResult(string p_data)
    {
        HonorRankListPacket v_Packet = new HonorRankListPacket();

        v_Packet = JsonUtility.FromJson<HonorRankListPacket>(p_data);

        if (1 < v_Packet.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_Packet, null);
            OnGameHonorRankListErrorResult(v_Packet.result);
        }
        else
        {
            NormalSingleton<UIBattle>.instance.HallofFameScrollRefrash(v_Packet);
        }
    }

    /// <summary>
    /// Sets or cancels the player's hall of fame message.
    /// </summary>
    void on_request_honor_rank_message_send(HonorRequestPacket p_data)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN, DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserAuthCode);

        WWWForm v_WWWForm = new WWWForm();
        v_WWWForm.AddField("Cancel", p_data.m_Cancel);
        v_WWWForm.AddField("Message", p_data.m_Message);
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), v_WWWForm, OnGameHonorRankMessageResult, OnFailed);
    }

    /// <summary>
    /// On success, writes the returned cancel flag and message into the battle screen's cached list
    /// at the player's own index. It then closes the input popup and redraws the list without a new
    /// request. The cached list and m_MyHonorDataIndex must come from an earlier list reply.
    /// </summary>
    private void OnGameHonorRankMessageResult(string p_data)
    {
        HonorRankMessagePacket v_Packet = new HonorRankMessagePacket();

        v_Packet = JsonUtility.FromJson<HonorRankMessagePacket>(p_data);

        if (1 < v_Packet.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_Packet, null);
            OnGameHonorRankMessageErrorResult(v_Packet.result);
        }
        else
        {
            NormalSingleton<UIBattle>.instance.m_HonorRankListPacket.data.List[NormalSingleton<UIBattle>.instance.m_MyHonorDataIndex].Cancel = v_Packet.data.Cancel;
            NormalSingleton<UIBattle>.instance.m_HonorRankListPacket.data.List[NormalSingleton<UIBattle>.instance.m_MyHonorDataIndex].Message = v_Packet.data.Message;

            NormalSingleton<UIPopupHallofFameInputField>.instance.OpenPopup(false);

            NormalSingleton<UIBattle>.instance.HallofFameScrollRefrash();
        }
    }
    #endregion
}
