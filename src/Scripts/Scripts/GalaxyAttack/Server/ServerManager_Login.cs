/*
 * Runs the startup login steps and holds the shared failure callback. A state check sends the
 * device id and app version; its reply either continues to login connect when the app version
 * meets the server's minimum, or shows an update or maintenance popup. The login request posts
 * identity, OS, nation, language and version. A successful reply stores the login data, whose
 * serial and auth code every later request URL carries, marks login complete and broadcasts login
 * success. OnFailed serves as the failure callback for every request in the class.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;


public partial class ServerManager
{
    /// <summary>
    /// Login progress. init_process_login sets it to null and a successful login reply sets it to
    /// complete; the connecting value makes login requests return early.
    /// </summary>
    e_network_state_login m_e_net_state_login;
    string m_CurrntVersion;
    string m_ServerVersion;

    /// <summary>
    /// Called from _Awake.
    /// </summary>
    void init_process_login()
    {
        m_e_net_state_login = e_network_state_login.e_login_state_null;
    }

    void destroy_process_login()
    {
        
    }

    /// <summary>
    /// Compares dotted numeric versions part by part, treating a missing part as 0. For example,
    /// "1.2.10" against "1.2.9" is true because 10 &gt; 9, "1.2" against "1.2.0" is true because
    /// every part is equal, and "1.1" against "1.2" is false.
    /// </summary>
    private static bool IsVersionAtLeast(string p_Current, string p_Limit)
    {
        if (string.IsNullOrEmpty(p_Current) || string.IsNullOrEmpty(p_Limit))
        {
            // When either string is null or empty, the result is plain equality: two empty strings
            // pass, and an empty current version against a set limit fails.
            return p_Current == p_Limit;
        }
        string[] v_Cur = p_Current.Split('.');
        string[] v_Lim = p_Limit.Split('.');
        // Loops over the longer list; v_C or v_L stays 0 where the shorter side has no part.
        int v_Count = System.Math.Max(v_Cur.Length, v_Lim.Length);
        for (int i = 0; i < v_Count; i++)
        {
            int v_C = 0;
            int v_L = 0;
            // A part that is not an integer, such as "1.0b", makes the whole comparison fall back
            // to exact string equality.
            if (i < v_Cur.Length && !int.TryParse(v_Cur[i].Trim(), out v_C)) return p_Current == p_Limit;
            if (i < v_Lim.Length && !int.TryParse(v_Lim[i].Trim(), out v_L)) return p_Current == p_Limit;
            // The first differing part decides the result.
            if (v_C != v_L) return v_C > v_L;
        }
        // When all parts are equal, the version meets the limit.
        return true;
    }

    /// <summary>
    /// Asks for the server status before login. The URL carries the device id and app version
    /// instead of a serial and auth code, which do not exist yet.
    /// </summary>
    void on_net_server_state_request()
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_StrBuilder.AppendFormat("{0}/{1}/{2}", m_TempServerURL, GallgUtility.GetDeviceID(), GallgUtility.GetAppVersion());
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_StrBuilder.ToString(), OnServerStateResult, OnFailed);
    }

    /// <summary>
    /// On success, acts on the server status. Normal open continues to login when the app version
    /// is new enough and shows an update popup otherwise; both maintenance states show a popup that
    /// quits. Other status values do nothing.
    /// </summary>
    void OnServerStateResult(string p_Text)
    {
        ServerStateResultPacket v_ResultPacket = JsonUtility.FromJson<ServerStateResultPacket>(p_Text);

        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnServerStateErrorResult(v_ResultPacket.result);
        }
        else
        {
            switch ((ServerState)v_ResultPacket.server_info.ServerStatus)
            {
                case ServerState.NormalOpen:
                    {
                        m_CurrntVersion = GallgUtility.GetAppVersion();
                        // The minimum version is read from AndroidLimitVersion.
                        m_ServerVersion = v_ResultPacket.server_info.AndroidLimitVersion;
                        if(IsVersionAtLeast(m_CurrntVersion, m_ServerVersion))
			            {
				            // Continues by sending login connect, which goes through
				            // MessageHandler_enum and so passes the network check again.
				            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_login_connect, null, null);
			            }
                        else
			            {
                            // The popup's button opens the app's store page so the player can
                            // update.
                            NormalSingleton<UIPopupInfo>.instance.SetPopupErrorInfo(UIPopupInfo.PopupInfoType.Button1, GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Title_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Update_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Cancel_Msg_Arr), () =>
                                {
                                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.Lanlalix.GalaxyBug");
                                });

			            }
                    }
                    break;
                case ServerState.SurveillanceCheck: //    점검중
                    // The popup's button quits the application, as it does for emergency
                    // maintenance.
                    NormalSingleton<UIPopupInfo>.instance.SetPopupErrorInfo(UIPopupInfo.PopupInfoType.Button1, GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Title_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Periodic_Inspection_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Cancel_Msg_Arr), () =>
                                {
                                    Application.Quit();
                                });
                    break;
                case ServerState.EmergencyCheck: //   긴급점검
                    NormalSingleton<UIPopupInfo>.instance.SetPopupErrorInfo(UIPopupInfo.PopupInfoType.Button1, GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Title_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Emergency_Inspection_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Cancel_Msg_Arr), () =>
                                {
                                    Application.Quit();
                                });
                    break;
            }
        }
    }


    /// <summary>
    /// Posts the login form: user id, OS type, token, user type, nation, language and app version.
    /// It returns at once while the state is connecting.
    /// </summary>
    void on_net_server_request_connect()
    {
        if (m_e_net_state_login == e_network_state_login.e_login_server_state_connecting)
		{
			return;
		}

        string v_DeviceID = string.Empty;
        // A social login id takes priority; the device id is used when it is null or empty.
        v_DeviceID = DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_Id;
        if (string.IsNullOrEmpty(v_DeviceID))
        {
            v_DeviceID = GallgUtility.GetDeviceID();
        }
        
        WWWForm v_WWWForm = new WWWForm();
        Debug.Log("GallgUtility.GetDeviceID() = " + GallgUtility.GetDeviceID());
        v_WWWForm.AddField("UserID", v_DeviceID);                            // 디바이스 Id
        v_WWWForm.AddField("OsType", GallgUtility.GetDeviceType());          // OS 타입
        // TokenValue is always the device id, even when UserID holds the social id.
        v_WWWForm.AddField("TokenValue", GallgUtility.GetDeviceID());        // Token 값
        v_WWWForm.AddField("UserType", (int)NormalSingleton<LoginSystem>.instance.m_Login_User_Type);    // 로그인 타입 (숫자)

        // On Android and iOS the nation comes from data_manager's country code; on other platforms
        // it comes from the system language.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            v_WWWForm.AddField("NationType", DontDestroySingleton<data_manager>.instance.m_ISOCountryCode);
        }
        else
        {
            v_WWWForm.AddField("NationType", GallgUtility.Get2LetterISOCodeFromSystemLanguage());     // 국가 코드
        }
        // The language saved locally wins. On first run the system language is saved, so later
        // logins send the same value.
        string v_strLanguage = game_local_data.get_local_data_string(GameLocalDataKeyType.Language.ToString());
        if (string.IsNullOrEmpty(v_strLanguage))
        {
            v_strLanguage = GallgUtility.GetSystemLanguageToString();
            game_local_data.set_local_data_string(GameLocalDataKeyType.Language.ToString(), v_strLanguage);
        }
        // The current language is set before sending, whatever the reply turns out to be.
        data_manager.m_CurrentLanguage = GallgUtility.GetStringToSystemLanguage(v_strLanguage);
        v_WWWForm.AddField("LanguageType", v_strLanguage);                // 언어 타입
        v_WWWForm.AddField("AppVersion", Application.version);               // 앱 버전

        // The endpoint is used as it is; no serial or auth code is appended because none exists
        // before login.
        DontDestroySingleton<WebServerManager>.instance.ConnectWebData(m_TempServerURL, v_WWWForm, OnLoginResult<LoginResultPacket>, OnFailed);
    }

    /// <summary>
    /// Generic over the login packet type. On error it broadcasts the packet and runs the login
    /// error handler. On success it resets local data for a non-member, forces IsMember to 1,
    /// stores the login data, marks login complete, writes the tutorial flags and broadcasts login
    /// success.
    /// </summary>
    void OnLoginResult<T>(string p_text) where T : LoginResultPacket
    {
        T v_ResultPacket = JsonUtility.FromJson<T>(p_text);
        if (1 < v_ResultPacket.result)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_response_error_code, v_ResultPacket, null);
            OnLoginErrorResult(v_ResultPacket.result);
        }
        else
		{
            // IsMember 0 or below means a new account, so local game data is reset first.
            if (0 >= v_ResultPacket.data.IsMember)
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_gamelocaldata_init, null, null);
            }
            v_ResultPacket.data.IsMember = 1;
            // From here on every request URL uses this packet's UserSN and UserAuthCode.
            DontDestroySingleton<data_manager>.instance.user_info.m_LoginData = v_ResultPacket;
			m_e_net_state_login = e_network_state_login.e_login_server_state_login_complete;
            // Both tutorial keys are written on every successful login, not only the first.
            game_local_data.set_local_data_int(GameLocalDataKeyType.TutoralComplete.ToString(), 1);
            game_local_data.set_local_data_int(GameLocalDataKeyType.TutorialState.ToString(), (int)TutorialType.GameStart_Tuto_End);
			DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_ack_login_success, null, null);
		}
    }

    /// <summary>
    /// Shared failure callback for all requests: it hides the load indicator and logs the text. No
    /// popup or retry follows, and the request's reply handler does not run.
    /// </summary>
    void OnFailed(string p_str)
    {
		DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse, null, null);
        Debug.Log(p_str);
    }
}
