/*
 * Runs as a persistent singleton that turns game messages into HTTP requests to the game server
 * and applies the replies to shared game data. _Awake picks a base URL, lets the GALAXY_SERVER_URL
 * environment variable replace it, and subscribes one handler, MessageHandler_enum, to a fixed
 * list of message ids. Each message first passes a network check; when offline it is dropped and
 * the player sees a quit popup or a waiting overlay, depending on the scene. When online,
 * GetServerTypeURL writes the endpoint into the shared m_TempServerURL and a switch hands the
 * payload to the request method for that id. Error replies come back through the same handler as
 * response_error_code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYNOVIA.Common.Utils;
using System.Linq;
using System.Text;
using ArabicSupport;


public partial class ServerManager : DontDestroySingleton<ServerManager>
{
    /// <summary>
    /// Refresh flag for the rank reply being handled, taken from m_RefreshQueue. OnRankResult
    /// resets it to 0 first, so an empty queue behaves like flag 0.
    /// </summary>
    int m_Refresh = 0;
    /// <summary>
    /// Last packet passed to on_request_mission_list_load. OnGameMissionListResult reads its load
    /// type, so when two loads overlap, both replies use the type of the later request.
    /// </summary>
    mm_axf_MissionLoad m_MissionLoadPacket = null;
    /// <summary>
    /// Working copy of the mission entry being marked as rewarded. OnGameMissionRewardResult reads
    /// it from the list, sets IsReward and writes it back at the same index. That keeps the change
    /// whether the entry is a value type or a reference type.
    /// </summary>
    User_MissionTabData m_MissionDateData;
    /// <summary>
    /// ListSN and item type of the pending max-level reward, saved when the request is sent because
    /// the reply handler uses them to find the ship or wing to flag. A second request sent before
    /// the first reply arrives overwrites them.
    /// </summary>
    int m_MaxLevelListSN = 0;
    int m_MaxLevelItemType = 0;

    /// <summary>
    /// Set at the end of _Awake. The error handlers and the max-level reward text read localized
    /// strings through it.
    /// </summary>
    TextLocalizeManager m_TextLocalManager;
    Action m_ErrorCodeAction;
    UIPopupInfo.PopupInfoType m_PopupInfoType;

    /// <summary>
    /// Shared builder for request URLs. Every request method clears it before formatting, so it
    /// only holds the URL of the last request built. OnGameMaxlevelRewardSendResult also reuses it
    /// for popup text.
    /// </summary>
    StringBuilder m_StrBuilder = new StringBuilder();
    /// <summary>
    /// Index 0 marks a pending story-mode rank request and index 1 a request for any other mode.
    /// on_request_rank_send sets the slot to 1, and OnRankResult stores the reply in the marked
    /// slot and clears it.
    /// </summary>
    int[] m_RankModeArr = new int[2];      //개인 랭킹을 호출하는 값 저장할배열 
    /// <summary>
    /// One refresh flag per rank request, queued in send order and dequeued as replies arrive. Each
    /// reply therefore takes the flag of the oldest outstanding request.
    /// </summary>
    Queue<int> m_RefreshQueue = new Queue<int>();
    /// <summary>
    /// Points to the Day, Week or Month mission list inside user data, chosen by the open tab when
    /// a mission reward reply arrives. It is the same list object, so an entry written back here
    /// changes user data directly.
    /// </summary>
    List<User_MissionTabData> m_MissionDateList = new List<User_MissionTabData>();
    /// <summary>
    /// Screen position for the purchase success effect. It is saved when a shop, stamina, booster
    /// or in-app request is sent and read when that reply arrives; a newer purchase overwrites it
    /// first.
    /// </summary>
    Vector3 m_SuccessPos = Vector3.zero;
    /// <summary>
    /// Prefab names of the items consumed by a compose. They are written by position in the reply's
    /// delete list and passed to the synthesis popup; the same four slots are reused on every
    /// compose.
    /// </summary>
    string[] m_TempStr = new string[4];

    /// <summary>
    /// Exposes the login progress kept in the login part of this class.
    /// </summary>
    public e_network_state_login net_state_login { get { return m_e_net_state_login; } }

    /// <summary>
    /// Chooses which built-in base URL _Awake uses. Any other value leaves the base URL empty
    /// unless the environment variable is set.
    /// </summary>
    e_network_server_connect_type m_ServerConnectType = e_network_server_connect_type.LIVE_SERVER;
    /// <summary>
    /// Base URL ending in a slash, because GetServerTypeURL appends endpoint paths to it without
    /// adding one.
    /// </summary>
    string m_ServerHeadURL = string.Empty;
    /// <summary>
    /// Full endpoint for the message being handled, rewritten at the start of every handled
    /// message. Request methods read it straight away to build their URL; by the time a reply
    /// arrives it may hold another endpoint.
    /// </summary>
    string m_TempServerURL = string.Empty;
    /// <summary>
    /// Scratch builder kept only for GetServerTypeURL, so building the endpoint never clashes with
    /// m_StrBuilder. The request methods then fill m_StrBuilder from the string this one returns.
    /// </summary>
    StringBuilder m_TempStrBulider = new StringBuilder();

    public string user_token { get; set; }

    /// <summary>
    /// The base URL is settled before the handler is subscribed, because every message handled
    /// afterwards builds its endpoint from it. Login state is reset in the same call, before any
    /// login message can arrive.
    /// </summary>
    protected override void _Awake()
    {
        user_token = string.Empty;

        // Only the dev and live values set a URL here; the environment check below runs for every
        // connect type.
        if (m_ServerConnectType == e_network_server_connect_type.DEV_SERVER)
        {
            m_ServerHeadURL = "http://dev.gameserver.example:10001/GaluxyBug/";
        }
        else if (m_ServerConnectType == e_network_server_connect_type.LIVE_SERVER)
        {
            m_ServerHeadURL = "http://live.gameserver.example/GaluxyBug/";
        }
        // Any non-null value of the variable replaces the dev or live choice. It must end with a
        // slash, like the built-in URLs, because endpoint paths are appended directly.
        m_ServerHeadURL = Environment.GetEnvironmentVariable("GALAXY_SERVER_URL") ?? m_ServerHeadURL;   // 서버 주소 설정이 있으면 그 서버로 접속

        // Subscribes the handler, then resets the login state; init_process_game has nothing to
        // set up.
        init_message_manager();
        init_process_login();

        init_process_game();

        // From here on, the error handlers in the result part can localize their popup text.
        m_TextLocalManager = DontDestroySingleton<TextLocalizeManager>.instance;
    }

    /// <summary>
    /// Unsubscribes the handler so a destroyed instance gets no further messages.
    /// </summary>
    protected override void _Destroy()
    {
        release_message_manager();
    }

    /// <summary>
    /// Subscribes MessageHandler_enum to every id in the array. An id missing from this list never
    /// reaches the handler, even if it has a case there and a path in GetServerTypeURL. A new
    /// request needs all three.
    /// </summary>
    void init_message_manager()
    {
        DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum, new e_message_manager[] {
			e_message_manager.e_message_net_server_req_state_check,
			e_message_manager.e_message_net_server_req_login_connect,
			e_message_manager.e_message_net_server_ack_login_success,
			e_message_manager.e_message_net_server_ack_login_failed,
			e_message_manager.e_message_net_server_req_login_reconnect,
            e_message_manager.e_message_net_server_req_nicname,
            e_message_manager.e_message_net_server_req_user_access_data_all,
            e_message_manager.e_message_net_server_req_game_access_data_all,
            e_message_manager.e_message_inside_userdata_load,
            e_message_manager.e_message_inside_game_startmode,
            e_message_manager.e_message_inside_game_exit,
            e_message_manager.e_message_inside_game_planetmode_exit,
            e_message_manager.e_message_inside_game_ingame_cash_continue,
            e_message_manager.e_message_inside_game_pause_exit,
            e_message_manager.e_message_inside_game_rankload,
            e_message_manager.e_message_inside_game_rank_reward_send,
            e_message_manager.e_message_inside_game_shop_buyitem,
            e_message_manager.e_message_inside_game_shop_item_cash_refresh,
            e_message_manager.e_message_inside_game_shop_item_time_refresh,
            e_message_manager.e_message_inside_game_shop_chip_upgrade_send,
            e_message_manager.e_message_inside_game_mission_list_load,
            e_message_manager.e_message_inside_game_mission_reward,
            e_message_manager.e_message_inside_game_mission_box_reward,
            e_message_manager.e_message_inside_game_deck_upgrade_send,
            e_message_manager.e_message_inside_game_deck_equip,
            e_message_manager.e_message_inside_game_deck_clear,
            e_message_manager.e_message_inside_game_itembox_reward,
            e_message_manager.e_message_inside_game_inapp_payment_server,
            e_message_manager.e_message_inside_game_inapp_payment_google_complete_send,
            e_message_manager.e_message_inside_game_inapp_payment_apple_complete_send,
            e_message_manager.e_message_inside_game_coupon_reward_send,
            e_message_manager.e_message_inside_game_tutorial_complete_send,
            e_message_manager.e_message_inside_game_maxlevel_reward_send,
            e_message_manager.e_message_game_facebook_friendslist_send,
            e_message_manager.e_message_game_facebook_action_reward,
            e_message_manager.e_message_Social_LoginLogout,
            e_message_manager.e_message_inside_game_notice_status_send,
            e_message_manager.e_message_inside_game_event_experience_send,
            e_message_manager.e_message_inside_game_event_experience_buy,
            e_message_manager.e_message_inside_game_event_experience_confirm,
            e_message_manager.e_message_inside_game_booster_item_buy,
            e_message_manager.e_message_inside_game_planet_stamina_buy,
            e_message_manager.e_message_inside_game_planet_stamina_charge,
            e_message_manager.e_message_inside_game_compose,
            e_message_manager.e_message_inside_game_honorranklist,
            e_message_manager.e_message_inside_game_honorranksend,

            e_message_manager.e_message_net_server_response_error_code,
        });
    }

    void release_message_manager()
    {
        // Checks that the message manager is still alive before unsubscribing, since at shutdown
        // it may be destroyed before this object.
        if (NormalSingleton<MessageManager>.isAlive)
            DontDestroySingleton<MessageManager>.instance.RemoveAllReceiver(MessageHandler_enum);
    }

    /// <summary>
    /// Routes each subscribed message. It checks the network, computes the endpoint for the message
    /// into m_TempServerURL, then calls the request method for that id with the payload cast to its
    /// packet type. Cases that use "as" pass null on for a payload of the wrong type; cases with a
    /// direct cast throw InvalidCastException.
    /// </summary>
    void MessageHandler_enum(e_message_manager message, System.Object obj)
    {
        // Offline messages are dropped here, not queued. ServerNetworkConnectCheck shows the popup
        // or overlay, and nothing resends the request once the network returns.
        if (ServerNetworkConnectCheck() == false)
            return;

        // Runs for every message, including ones such as login success that send nothing. Those
        // get just the base URL, which is never used.
        m_TempServerURL = GetServerTypeURL(message);

        switch (message)
        {
			//서버와 연결할 때 보내는 메시지 
		    case e_message_manager.e_message_net_server_req_state_check:
                {
                    // Asks the server for its status and minimum version before login.
                    // OnServerStateResult sends login connect when the app is allowed in.
                    on_net_server_state_request();
                }
				break;
            //서버와 연결할 때 보내는 메시지 
		    case e_message_manager.e_message_net_server_req_login_connect:
                {
                    // Posts the device and user identity. The login reply stores the serial and
                    // auth code that every later URL carries.
                    on_net_server_request_connect();
                }
				break;

            //서버와 연결 성공했을 때 보내지는 메시지 
		    case e_message_manager.e_message_net_server_ack_login_success:
                {
                    // Moves the login system to its user-data step once OnLoginResult has stored
                    // the login data.
                    NormalSingleton<LoginSystem>.instance._Login_State = LoginState.Login_UserData;
                }
				break;

            //서버와 연결 실패했을 때
		    case e_message_manager.e_message_net_server_ack_login_failed:
				{
				}
				break;

            //서버와 재연결할 때 보내는 메시지 
		    case e_message_manager.e_message_net_server_req_login_reconnect:
                {
                }
				break;

            case e_message_manager.e_message_net_server_req_nicname:
                {
                    // A payload that is not a string gives null, which is then posted as the
                    // nickname field.
                    string p_NickName = obj as string;
                    on_request_nickname_send(p_NickName);
                }
                break;
            case e_message_manager.e_message_net_server_req_user_access_data_all:
                {
                    // Reloads all user data. Game end, the experience confirm reply and some error
                    // actions also send this message to resync after changes made on the server.
                    on_request_userdata_send();
                }
                break;
            case e_message_manager.e_message_inside_userdata_load:
                {
                    // OnUserDataResult sends this only while the login scene is current, so the
                    // login system moves on to game data only during startup.
                    NormalSingleton<LoginSystem>.instance._Login_State = LoginState.Login_GameData;
                }
                break;

            case e_message_manager.e_message_net_server_req_game_access_data_all:
                {
                    on_request_gamedata_send();
                }
                break;

            case e_message_manager.e_message_inside_game_startmode:
                {
                    // The load indicator is shown before sending. OnGameStartResult hides it only
                    // on an error reply, and OnFailed hides it when the request itself fails.
                    DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_use, null, null);
                    mm_axf_PlayMode v_Packet = obj as mm_axf_PlayMode;
                    on_request_gamestart_send(v_Packet);
                }
                break;

            case e_message_manager.e_message_inside_game_exit:
                {
                    DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_use, null, null);
                    // Game end reports to the result endpoint; OnGameEndResult hides the indicator
                    // in planet mode and on error.
                    on_request_gameend_send();
                }
                break;
            case e_message_manager.e_message_inside_game_planetmode_exit:
                {
                    // Planet-mode exit sends the same result request without showing the load
                    // indicator first.
                    on_request_gameend_send();
                }
                break;

            case e_message_manager.e_message_inside_game_pause_exit:
                {
                    DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_use, null, null);
                    // Pause exit reports a zeroed result; OnGamePauseEndResult hides the indicator
                    // on error.
                    on_request_game_pause_end_send();
                }
                break;
            case e_message_manager.e_message_inside_game_ingame_cash_continue:
                {
                    // The continue request has no payload; the server decides the cost and the
                    // reply subtracts it.
                    on_request_game_cash_continue_send();
                }
                break;
            case e_message_manager.e_message_inside_game_rankload:
                {
                    mm_axf_Ranking v_RankPacket = obj as mm_axf_Ranking;
                    // The payload's mode and refresh flag are recorded before sending, so
                    // OnRankResult can file the reply and decide what to refresh.
                    on_request_rank_send(v_RankPacket);
                }
                break;
            case e_message_manager.e_message_inside_game_rank_reward_send:
                {
                    on_request_rank_reward_send(obj as mm_axf_Ranking_Reward);
                }
                break;
            case e_message_manager.e_message_inside_game_shop_buyitem:
                {
                    mm_axf_ShopBuyItem v_BuyItem = obj as mm_axf_ShopBuyItem;
                    on_request_buyshopitem_send(v_BuyItem);
                }
                break;

            case e_message_manager.e_message_inside_game_shop_item_cash_refresh:
                {
                    on_request_shop_cash_refresh_send();
                }
                break;
            case e_message_manager.e_message_inside_game_shop_item_time_refresh:
                {
                    // Refresh type string, or null if the payload is not a string.
                    on_request_shop_time_refresh_send(obj as string);
                }
                break;
            case e_message_manager.e_message_inside_game_shop_chip_upgrade_send:
                {
                    // A direct cast: a payload of another type throws here instead of passing null
                    // on.
                    on_request_shop_chip_upgrade_send((ChipUpgradeSendPacket)obj);
                }
                break;

            case e_message_manager.e_message_inside_game_mission_list_load:
                {
                    // Load type 0 only refreshes the mission badge when the reply arrives; a
                    // positive type also redraws the mission screen.
                    on_request_mission_list_load(obj as mm_axf_MissionLoad);
                }
                break;
            case e_message_manager.e_message_inside_game_mission_reward:
                {
                    on_request_mission_reward_load(obj as mm_axf_MissionReward);
                }
                break;

            case e_message_manager.e_message_inside_game_mission_box_reward:
                {
                    on_request_mission_boxreward_load(obj as mm_axf_MissionBoxReward);
                }
                break;

            case e_message_manager.e_message_inside_game_deck_upgrade_send:
                {
                    on_request_deck_upgrade_send((DeckUpgradeSendPacket)obj);
                }
                break;
            case e_message_manager.e_message_inside_game_deck_equip:
                {
                    on_request_deck_equip_send((DeckEquipSendPacket)obj);
                }
                break;

            case e_message_manager.e_message_inside_game_deck_clear:
                {
                    on_request_deck_clear_send((DeckClearSendPacket)obj);
                }
                break;
            case e_message_manager.e_message_inside_game_itembox_reward:
                {
                    on_request_itembox_reward_send();
                }
                break;
            case e_message_manager.e_message_inside_game_inapp_payment_server:
                {
                    on_request_InappPaymentServer_send((InappPaymentServerRequestData)obj);
                }
                break;
            case e_message_manager.e_message_inside_game_inapp_payment_google_complete_send:
                {
                    on_request_Inapp_payment_google_complete_send((InappPaymentCompleteGoogleRequestData)obj);
                }
                break;
            case e_message_manager.e_message_inside_game_inapp_payment_apple_complete_send:
                {
                    on_request_Inapp_payment_apple_complete_send((InappPaymentCompleteAppleRequestData)obj);
                }
                break;
            case e_message_manager.e_message_inside_game_coupon_reward_send:
                {
                    on_request_coupon_reward_send(obj as string);
                }
                break; 
            case e_message_manager.e_message_inside_game_tutorial_complete_send:
                {
                    on_request_tutorial_complete_send((TutorialCompleteRequestPacket)obj);
                }
                break;
            case e_message_manager.e_message_inside_game_maxlevel_reward_send:
                {
                    DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_use, null, null);
                    // OnGameMaxlevelRewardSendResult hides the indicator shown here before it
                    // checks the result, so both outcomes clear it.
                    on_request_maxlevel_reward__send((MaxLevelRewardRequestPacket)obj);
                }
                break;
            case e_message_manager.e_message_game_facebook_friendslist_send:
                {
                    on_request_facebookfriendList_send((FaceBookFriendListRequestPacket)obj);
                }
                break;
            case e_message_manager.e_message_game_facebook_action_reward:
                {
                    on_request_facebook_action_reward_send((FacebookActionRequestPacket)obj);
                }
                break;
            case e_message_manager.e_message_Social_LoginLogout:
                {
                    on_request_SocialLoginLogout_send((SocialLoginLogoutRequestPacket)obj);
                }
                break;


            case e_message_manager.e_message_inside_game_notice_status_send:
                {
                    on_request_noticestatus_send();
                }
                break;


            case e_message_manager.e_message_inside_game_event_experience_send:
                {
                    on_request_event_experience_send();
                }
                break;
            case e_message_manager.e_message_inside_game_event_experience_buy:
                {
                    // Reuses the deck upgrade packet: its item type and LevelUpItemListSN are sent
                    // as ItemType and ListSN.
                    on_request_event_experience_buy((DeckUpgradeSendPacket)obj);
                }
                break;
            case e_message_manager.e_message_inside_game_event_experience_confirm:
                {
                    on_request_event_experience_confirm();
                }
                break;
            case e_message_manager.e_message_inside_game_booster_item_buy:
                {
                    // Booster and stamina purchases share the shop buy packet, which carries the
                    // item index and the effect position.
                    on_request_booster_item_buy(obj as mm_axf_ShopBuyItem);
                }
                break;

            case e_message_manager.e_message_inside_game_planet_stamina_buy:
                {
                    on_request_planet_stamina_buy(obj as mm_axf_ShopBuyItem);
                }
                break;
            case e_message_manager.e_message_inside_game_planet_stamina_charge:
                {
                    on_request_planet_stamina_charge();
                }
                break;
            case e_message_manager.e_message_inside_game_compose:
                {
                    on_request_compose((ComposeRequestPacket)obj);
                }
                break;
            case e_message_manager.e_message_inside_game_honorranklist:
                {
                    on_request_honor_rank_list_send();
                }
                break;
            case e_message_manager.e_message_inside_game_honorranksend:
                {
                    on_request_honor_rank_message_send((HonorRequestPacket)obj);
                }
                break;

            case e_message_manager.e_message_net_server_response_error_code:
                {
                    ServerResponsePacketStruct p_Packet = obj as ServerResponsePacketStruct;
                    // Error replies arrive here first. Each reply callback broadcasts the error
                    // and then runs its own error handler, so this shared step comes before the
                    // per-request one.
                    ServerResponseErrorCode(p_Packet);
                }
                break;
        }
    }

    /// <summary>
    /// Common handling for every error reply broadcast by the reply callbacks. It logs the result
    /// and message. Only 101, 102 and 999 open a one-button popup, and its action quits the
    /// application. Any other code shows nothing here and is left to the per-request handler in the
    /// result part.
    /// </summary>
    void ServerResponseErrorCode(ServerResponsePacketStruct p_Packet)
    {
        Debug.Log("result = " + p_Packet.result);
        Debug.Log("Message = " + p_Packet.message);
        switch (p_Packet.result)
        {
            // For example, a login reply with result 102 reaches this popup and then
            // OnLoginErrorResult, which also sets a quit popup.
            case 101:
            case 102:
            case 999:
                NormalSingleton<UIPopupInfo>.instance.SetPopupErrorInfo(UIPopupInfo.PopupInfoType.Button1, GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Title_Msg_Arr),
                    GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Msg_Arr),
                    GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                    GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                    GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Cancel_Msg_Arr), () =>
                    {
                        // The popup's action ends the application rather than retrying the
                        // request.
                        Application.Quit();
                    });
                break;
        }
    }

    /// <summary>
    /// Same connectivity test as ServerNetworkConnectCheck, but with no popup or overlay, for
    /// callers that want to react themselves.
    /// </summary>
    public bool ServerNetworkConnectCheckAction()
    {
        if (!GallgUtility.CheckNetworkState())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns false when GallgUtility reports no network, after reacting according to the current
    /// scene. In scenes other than the three named, nothing is shown.
    /// </summary>
    public bool ServerNetworkConnectCheck()
    {
        if (!GallgUtility.CheckNetworkState())
        {
            switch (GallgUtility.GetCurrentSceneName())
            {
                case "LoginScene":
                    // In the login scene nothing can go on offline, so the popup's only action
                    // quits.
                    NetworkConnectPopup();
                    break;

                case "LobbyScene":
                case "IngameScene":
                    // In the lobby and game scenes an overlay stays up until the network comes
                    // back, instead of ending the session.
                    NetworckConnectCheckRoutine();
                    break;
            }
            return false;
        }
        return true;
    }

    void NetworkConnectPopup()
    {
        // Same layout and quit action as the server error popup, but with the network error text
        // as its message.
        NormalSingleton<UIPopupInfo>.instance.SetPopupErrorInfo(UIPopupInfo.PopupInfoType.Button1, GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Title_Msg_Arr),
                    GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_NetworkError_Msg_Arr),
                    GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                    GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                    GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Cancel_Msg_Arr), () =>
                    {
                        Application.Quit();
                    });
    }

    void NetworckConnectCheckRoutine()
    {
        // Stops a wait that is already running, so only one coroutine polls at a time; each new
        // offline message restarts the wait.
        if (null != m_NetworkCheckRoutine)
        {
            StopCoroutine(m_NetworkCheckRoutine);
            m_NetworkCheckRoutine = null;
        }

        m_NetworkCheckRoutine = _NetworckConnectCheckRoutine();
        // The running enumerator is kept in a field so the next call can stop it.
        StartCoroutine(m_NetworkCheckRoutine);
    }

    IEnumerator m_NetworkCheckRoutine = null;
    /// <summary>
    /// Shows the not-connected overlay once, then polls at the end of every frame until the network
    /// returns. It then hides the overlay and ends; the dropped request is not sent again.
    /// </summary>
    IEnumerator _NetworckConnectCheckRoutine()
    {
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_network_notconnect_use, null, null);

        while (true)
        {
            if (true == GallgUtility.CheckNetworkState())
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_network_notconnect_notuse, null, null);
                yield break;
            }

            // Checking once per frame keeps the loop from blocking the main thread.
            yield return Yielders.EndOfFrame;
        }
    }

    string GetServerTypeURL(e_message_manager p_Msg)
    {
        // The builder is reused, so it is emptied before each build.
        m_TempStrBulider.Remove(0, m_TempStrBulider.Length);
        m_TempStrBulider.Append(m_ServerHeadURL);

        switch (p_Msg)
        {
            //서버와 연결할 때 보내는 메시지 
            case e_message_manager.e_message_net_server_req_state_check:
                {
                    m_TempStrBulider.Append("serverinfo/serverstatus");
                }
                break;
            //서버와 연결할 때 보내는 메시지 
            case e_message_manager.e_message_net_server_req_login_connect:
                {
                    m_TempStrBulider.Append("user/login");
                }
                break;

            case e_message_manager.e_message_net_server_req_nicname:
                {
                    m_TempStrBulider.Append("user/nickname/");
                }
                break;

            case e_message_manager.e_message_net_server_req_user_access_data_all:
                {
                    m_TempStrBulider.Append("user/userdata/");
                }
                break;

            case e_message_manager.e_message_net_server_req_game_access_data_all:
                {
                    m_TempStrBulider.Append("gameinfo/gamedata/");
                }
                break;

            case e_message_manager.e_message_inside_game_startmode:
                {
                    m_TempStrBulider.Append("ingame/gamestart/");
                }
                break;

            // Game exit, planet exit and pause exit all report to the same result endpoint. They
            // differ only in the form values their request methods send.
            case e_message_manager.e_message_inside_game_exit:
            case e_message_manager.e_message_inside_game_planetmode_exit:
            case e_message_manager.e_message_inside_game_pause_exit:
                {
                    m_TempStrBulider.Append("ingame/gameresult/");
                }
                break;
            case e_message_manager.e_message_inside_game_ingame_cash_continue:
                {
                    m_TempStrBulider.Append("ingame/gamecontinue/");
                }
                break;
            case e_message_manager.e_message_inside_game_rankload:
                {
                    m_TempStrBulider.Append("rank/ranklist/");
                }
                break;

            case e_message_manager.e_message_inside_game_rank_reward_send:
                {
                    m_TempStrBulider.Append("rank/rankreward/");
                }
                break;

            case e_message_manager.e_message_inside_game_shop_buyitem:
                {
                    m_TempStrBulider.Append("shop/buyshopitem/");
                }
                break;
            case e_message_manager.e_message_inside_game_shop_item_cash_refresh:
                {
                    m_TempStrBulider.Append("shop/resetusershopdata/");
                }
                break;
            case e_message_manager.e_message_inside_game_shop_item_time_refresh:
                {
                    m_TempStrBulider.Append("user/usershopdatarefresh/");
                }
                break;
            case e_message_manager.e_message_inside_game_shop_chip_upgrade_send:
                {
                    m_TempStrBulider.Append("shop/upgradebychip/");
                }
                break;
            case e_message_manager.e_message_inside_game_mission_list_load:
                {
                    m_TempStrBulider.Append("mission/missionlist/");
                }
                break;
            case e_message_manager.e_message_inside_game_mission_reward:
                {
                    m_TempStrBulider.Append("mission/missionreward/");
                }
                break;

            case e_message_manager.e_message_inside_game_mission_box_reward:
                {
                    m_TempStrBulider.Append("mission/missiontypereward/");
                }
                break;

            case e_message_manager.e_message_inside_game_deck_upgrade_send:
                {
                    m_TempStrBulider.Append("gameinfo/levelupbycard/");
                }
                break;
            case e_message_manager.e_message_inside_game_deck_equip:
                {
                    m_TempStrBulider.Append("deck/equip/");
                }
                break;
            case e_message_manager.e_message_inside_game_deck_clear:
                {
                    m_TempStrBulider.Append("deck/clear/");
                }
                break;
            case e_message_manager.e_message_inside_game_maxlevel_reward_send:
                {
                    m_TempStrBulider.Append("gameinfo/rewardmaxlevel/");
                }
                break;

            case e_message_manager.e_message_inside_game_itembox_reward:
                {
                    m_TempStrBulider.Append("gameinfo/boxopenreward/");
                }
                break;
            case e_message_manager.e_message_inside_game_inapp_payment_server:
                {
                    m_TempStrBulider.Append("billing/inappbillingrequest/");
                }
                break;
            case e_message_manager.e_message_inside_game_inapp_payment_google_complete_send:
                {
                    m_TempStrBulider.Append("billing/playgooglecomplete/");
                }
                break;
            case e_message_manager.e_message_inside_game_inapp_payment_apple_complete_send:
                {
                    m_TempStrBulider.Append("billing/appstorecomplete/");
                }
                break;
            case e_message_manager.e_message_inside_game_coupon_reward_send:
                {
                    m_TempStrBulider.Append("coupon/reward/");
                }
                break;

            case e_message_manager.e_message_inside_game_tutorial_complete_send:
                {
                    m_TempStrBulider.Append("user/tutorial/");
                }
                break;

            case e_message_manager.e_message_game_facebook_friendslist_send:
                {
                    m_TempStrBulider.Append("facebook/friendlist/");
                }
                break;
            case e_message_manager.e_message_game_facebook_action_reward:
                {
                    m_TempStrBulider.Append("facebook/facebookaction/");
                }
                break;
            case e_message_manager.e_message_Social_LoginLogout:
                {
                    // Like the login and state check paths, this path has no trailing slash.
                    m_TempStrBulider.Append("user/sociallogin");
                }
                break;

            case e_message_manager.e_message_inside_game_notice_status_send:
                {
                    m_TempStrBulider.Append("gameinfo/noticestatus/");
                }
                break;

            case e_message_manager.e_message_inside_game_event_experience_send:
                {
                    m_TempStrBulider.Append("user/experiencefree/");
                }
                break;
            case e_message_manager.e_message_inside_game_event_experience_buy:
                {
                    m_TempStrBulider.Append("shop/buyfreeitem/");
                }
                break;
            case e_message_manager.e_message_inside_game_event_experience_confirm:
                {
                    m_TempStrBulider.Append("user/experiencefreeconfirm/");
                }
                break;
            case e_message_manager.e_message_inside_game_booster_item_buy:
                {
                    m_TempStrBulider.Append("shop/buybooster/");
                }
                break;
            case e_message_manager.e_message_inside_game_planet_stamina_buy:
                {
                    m_TempStrBulider.Append("shop/buyplanetstamina/");
                }
                break;
            case e_message_manager.e_message_inside_game_planet_stamina_charge:
                {
                    m_TempStrBulider.Append("user/planetstaminacharge/");
                }
                break;

            case e_message_manager.e_message_inside_game_compose:
                {
                    m_TempStrBulider.Append("gameinfo/compose/");
                }
                break;

            case e_message_manager.e_message_inside_game_honorranklist:
                {
                    m_TempStrBulider.Append("rank/honorranklist/");
                }
                break;

            case e_message_manager.e_message_inside_game_honorranksend:
                {
                    m_TempStrBulider.Append("rank/honorrankmessage/");
                }
                break;
        }

        // ToString copies the text, so the returned URL stays valid after the builder is reused.
        return m_TempStrBulider.ToString();
    }

    /// <summary>
    /// Coroutine that checks reachability by fetching the GALAXY_SERVER_URL address, or a public
    /// site when the variable is unset. It reports true to the callback when the fetch finishes
    /// without an error. When the callback is null, the result is discarded.
    /// </summary>
    public IEnumerator checkInternetConnection(Action<bool> action)
    {
        bool v_IsConnect = false;

        // The using block disposes the request after the callback has run.
        using (WWW www = new WWW(Environment.GetEnvironmentVariable("GALAXY_SERVER_URL") ?? "http://google.com"))
        {
            yield return www;
            if (www.error != null)
            {
                v_IsConnect = false;
            }
            else
            {
                v_IsConnect = true;
            }

            if (action != null)
            {
                action(v_IsConnect);
            }
        }
    }
}
