/*
 * Connects the game to Google Play Games through Unity's Social API. On Awake it registers for
 * four login messages and activates the Play Games platform. A login request authenticates the
 * local user. On success it tells LoginSystem to continue to the server as a Google user, copies
 * the profile into data_manager and loads the achievement list; on failure it checks the network
 * and either shows an error popup that reloads LogoScene or continues as a guest. Achievement and
 * leaderboard calls run only for an authenticated user, and achievement updates are skipped for
 * ids that the cached list shows as unlocked. Small data types at the top hold achievement limits,
 * progress pairs and a social profile snapshot.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using System;
using CYNOVIA.Common.Utils;
using ax.util;


/// <summary>
/// AchievementData
/// </summary>
public class AchievementData
{
    public string id;
    /// <summary>
    /// Maximum step count for the achievement, as given to the constructor.
    /// </summary>
    public int m_Maxsteps;

    public AchievementData(string id , int steps)
    {
        this.id = id;
        this.m_Maxsteps = steps;
    }
}

/// <summary>
/// Pairs an achievement id with a progress percentage; as a struct it is copied by value on
/// assignment.
/// </summary>
public struct AchievementSendData
{
    public string m_Id;
    public float m_Percent;

    public AchievementSendData(string p_Id , float p_Percent)
    {
        m_Id = p_Id;
        m_Percent = p_Percent;
    }
}


/// <summary>
/// Social profile snapshot whose constructor starts every field empty, null, false or Offline, so
/// an unfilled instance still has defined values.
/// </summary>
public class SocialUserData
{
    public string m_Id;
    public Texture2D m_Image;
    public bool m_IsFriend;
    public UserState m_UserState;
    public string m_UserName;

    public SocialUserData()
    {
        m_Id = string.Empty;
        m_Image = null;
        m_IsFriend = false;
        m_UserState = UserState.Offline;
        m_UserName = string.Empty;
    }
}

public class GooglePlayManager : DontDestroySingleton<GooglePlayManager>
{
    /// <summary>
    /// Set by the login message handler and by LogoutGooglePlay, whereas IsLogin() reads
    /// Social.localUser each time, so the two are kept separately.
    /// </summary>
    public bool m_IsLogin {get;set;}

    /// <summary>
    /// Holds the running internet-check coroutine so a repeated failed login can stop the earlier
    /// check first.
    /// </summary>
    IEnumerator m_NetworkRoutine;

    GUIStyle guiStyle = new GUIStyle();

    /// <summary>
    /// Message receivers are registered before the platform is activated.
    /// </summary>
    protected override void _Awake()
    {
        guiStyle.fontSize = 30;
        guiStyle.normal.textColor = Color.white;
        InitMessageManager();
        InitGooglePlayManager();
    }

    public void InitGooglePlayManager()
    {
        m_IsLogin = false;
        // Activate makes Play Games the platform behind Social.Active, which the casts to
        // PlayGamesPlatform below depend on.
        PlayGamesPlatform.Activate();
    }

    private void InitMessageManager()
    {
        // Only these four messages reach MessageHandler_Enum through MessageManager;
        // LoginGooglePlay also calls the handler directly.
        DontDestroySingleton<MessageManager>.instance.AddReceiver(new MessageManager.MessageHandler_enum(MessageHandler_Enum), new e_message_manager[]
        {
            e_message_manager.e_message_googleplay_login_access,
            e_message_manager.e_message_googleplay_login_success,
            e_message_manager.e_message_googleplay_login_failed,
            e_message_manager.e_message_googleplay_logout
        });
    }

    void MessageHandler_Enum(e_message_manager p_Msg, object p_param)
    {
        switch (p_Msg)
        {
            case e_message_manager.e_message_googleplay_login_access:
                LoginGooglePlay();
                break;
            // Success marks the user as Google and moves LoginSystem to server login, then reads
            // the profile and loads achievements.
            case e_message_manager.e_message_googleplay_login_success:
                m_IsLogin = true;
                NormalSingleton<LoginSystem>.instance.m_Login_User_Type = Login_User_Type.google;
                NormalSingleton<LoginSystem>.instance._Login_State = LoginState.Login_Server;
                GetGoogleUserData();
                LoadAchievements();
                break;
            // Failure falls back to guest but still moves LoginSystem on to server login.
            case e_message_manager.e_message_googleplay_login_failed:
                m_IsLogin = false;
                NormalSingleton<LoginSystem>.instance.m_Login_User_Type = Login_User_Type.guest;
                NormalSingleton<LoginSystem>.instance._Login_State = LoginState.Login_Server;
                break;
            // The logout message is received but changes nothing here; LogoutGooglePlay does the
            // sign-out work.
            case e_message_manager.e_message_googleplay_logout:
                break;
        }
    }

    /// <summary>
    /// Unregisters this handler from MessageManager for every message it was added for.
    /// </summary>
    private void release_message_manager()
    {
        MessageManager.SAFE_RemoveAllReceiver(new MessageManager.MessageHandler_enum(MessageHandler_Enum));
    }

    private void LoginGooglePlay()
    {
        // An already authenticated user skips Authenticate and goes straight to the success path.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool p_Success, string p_Error) =>
            {
                // The error text is only logged; p_Success alone picks the path.
                if(!string.IsNullOrEmpty(p_Error))
                {
                    Debug.Log("p_Error = " + p_Error);
                }
                if (p_Success)
                {
                    MessageHandler_Enum(e_message_manager.e_message_googleplay_login_success, null);
                }
                else
                {
                    // Stops any earlier check so only one network-check coroutine is active.
                    if (m_NetworkRoutine != null)
                        StopCoroutine(m_NetworkRoutine);
                    m_NetworkRoutine = DontDestroySingleton<ServerManager>.instance.checkInternetConnection(delegate (bool IsConnected)
                    {
                        // A failure from either the server connection check or the local network
                        // state counts as a network problem.
                        if (IsConnected == false || !GallgUtility.CheckNetworkState())//네트워크 불량 
                        {
                            // The supplied action reloads LogoScene in single mode through
                            // CoroutineHelper.generate_coroutine_frame rather than inside the
                            // popup callback; the last action argument is null.
                            NormalSingleton<UIPopupInfo>.instance.SetPopupErrorInfo(UIPopupInfo.PopupInfoType.Button1, GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Title_Msg_Arr), GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_NetworkError_Msg_Arr), GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr), GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr), GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Cancel_Msg_Arr), delegate ()
                            {
                                AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_frame(delegate ()
                                {
                                    UnityEngine.SceneManagement.SceneManager.LoadScene("LogoScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
                                });
                            }, null);
                        }
                        else
                        {
                            // With a working network, failed authentication goes through the
                            // normal failure path, so the game continues as guest.
                            MessageHandler_Enum(e_message_manager.e_message_googleplay_login_failed, null);
                        }
                    });
                    StartCoroutine(m_NetworkRoutine);
                }
            });
        }
        else
            MessageHandler_Enum(e_message_manager.e_message_googleplay_login_success, null);
    }

    /// <summary>
    /// Authenticates without any of the handler's state changes; the caller's callback receives
    /// only the success flag.
    /// </summary>
    public void LoginGooglePlayAction(System.Action<bool> p_ResultAction)
    {
        Social.localUser.Authenticate(p_ResultAction);
    }

    /// <summary>
    /// 구글 로그아웃
    /// </summary>
    public void LogoutGooglePlay()
    {
        // Sign-out happens only for an authenticated user.
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();

            m_IsLogin = false;
            NormalSingleton<UIPopupSetting>.instance.OnSnsCenterConnectedCheck(true);
            // The device id is passed as both arguments of the logout packet.
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_Social_LoginLogout, new SocialLoginLogoutRequestPacket(GallgUtility.GetDeviceID(), GallgUtility.GetDeviceID()));
        }
    }

    /// <summary>
    /// 구글 Local User Profile Setting
    /// </summary>
    void GetGoogleUserData()
    {
        if (Social.localUser.authenticated)
        {
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_Id = Social.localUser.id;

            // The profile image may not be ready straight away, so wait_event polls until it is
            // non-null and then stores it; the remaining fields are copied at once, before the
            // image.
            ax.util.AXDontDestroyObject<CoroutineHelper>.instance.wait_event(() =>
            {
                if (Social.localUser.image != null)
                {
                    return true;
                }
                return false;
            }, () =>
            {
                DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_Image = Social.localUser.image;
            });
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_IsFriend = Social.localUser.isFriend;
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_UserState = Social.localUser.state;
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_UserName = Social.localUser.userName;
        }
    }

    /// <summary>
    /// check g+ login State
    /// </summary>
    /// <returns></returns>
    public bool IsLogin()
    {
        return Social.localUser.authenticated;     
    }

    /// <summary>
    /// Get an Google Achive
    /// </summary>
    /// <param name="p_Id">achievement id</param>
    /// <returns></returns>
    public GooglePlayGames.BasicApi.Achievement GetAchievement(string p_Id)
    {
        // Returns null when not logged in, so callers check IsLogin first.
        if (IsLogin())
        {
            return ((PlayGamesPlatform)Social.Active).GetAchievement(p_Id);
        }
        else
            return null;
    }

    /// <summary>
    /// Cache filled by LoadAchievements after login and read by AchievementCompleteCheck; until the
    /// load callback runs it is empty, so every id counts as not unlocked.
    /// </summary>
    List<Achievement> m_AchievementList = new List<Achievement>();
    UnityEngine.SocialPlatforms.IAchievement[] p_Arr = null;

    void LoadAchievements()
    {
        // Cleared first so a repeated login does not duplicate entries; the list is refilled
        // asynchronously in the callback.
        m_AchievementList.Clear();
        ((PlayGamesPlatform)Social.Active).LoadAchievements((IAchievement[] p_Arr) =>
        {
            for (int i = 0; i < p_Arr.Length; i++)
            {
                // Each loaded id is looked up again through GetAchievement so the list stores the
                // Play Games Achievement with its step and unlock data.
                m_AchievementList.Add(GetAchievement(p_Arr[i].id));
            }
        });
    }

    /// <summary>
    /// show achievement ui
    /// </summary>
    public void ShowAchievements()
    {
        // When not logged in, a one-button notice with localized text is shown instead of the
        // achievements UI.
        if (IsLogin())
        {
            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
        else
        {
            NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Googlelogin"));
        }
    }

    /// <summary>
    /// show leaderboard ui
    /// </summary>
    public void ShowLeaderBoard()
    {
        if (IsLogin())
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
        }
        else
        {
            NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Googlelogin"));
        }
    }

    /// <summary>
    /// Holds the last id chosen by AchievementMarchineUpgradeMax; when no case matches, it keeps
    /// the value from an earlier call.
    /// </summary>
    string m_TempStr = string.Empty;
    //Achievement Clear Check
    bool AchievementCompleteCheck(string p_Id)
    {
        // Linear search of the cache; an id that is missing, or present but locked, gives false.
        for (int i = 0; i < m_AchievementList.Count; i++)
        {
            if (string.Equals(m_AchievementList[i].Id, p_Id))
            {
                if (m_AchievementList[i].IsUnlocked)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// achievement setting 1 - step 
    /// </summary>
    /// <param name="p_Id"></param>
    /// <param name="p_Value"></param>
    public void SetIncenmentAchievement(string p_Id, int p_Value)
    {
        if (IsLogin())
        {
            // Increments are skipped for ids already unlocked in the cache; p_Value is the number
            // of steps added, so 1 adds one step.
            if (!AchievementCompleteCheck(p_Id))
            {
                ((PlayGamesPlatform)Social.Active).IncrementAchievement(p_Id, p_Value, (bool Success) =>
                {
                    if (Success)
                    {
                    }

                });
            }
        }
    }

    /// <summary>
    /// achievement setting 2 - ReportProgress
    /// </summary>
    /// <param name="p_Id"></param>
    /// <param name="p_Value"></param>
    /// <param name="p_MaxValue"></param>
    public void SetNormalAchievement(string p_Id, int p_Value, int p_MaxValue)
    {
        if (IsLogin())
        {
            // Works only from the cached unlock state and the achievement's TotalSteps at the time
            // of the call.
            if (!AchievementCompleteCheck(p_Id))
            {
                Achievement aData = GetAchievement(p_Id);

                // Reports completion only once p_Value reaches TotalSteps: with TotalSteps 10, a
                // value of 7 sends nothing, while 10 or more sends 100.
                if (p_Value >= aData.TotalSteps)
                {
                    ((PlayGamesPlatform)Social.Active).ReportProgress(p_Id, 100, (bool Success) =>
                    {
                        if (Success)
                        {
                        }

                    });
                }

            }
        }
    }
    /// <summary>
    /// achievement setting 2 - ReportProgress
    /// </summary>
    /// <param name="p_Id"></param>
    public void SetNormalAchievement(string p_Id)
    {
        // Unlocks the achievement outright with 100 percent, with no step comparison.
        if (IsLogin())
        {
            if (!AchievementCompleteCheck(p_Id))
            {
                ((PlayGamesPlatform)Social.Active).ReportProgress(p_Id, 100, (bool Success) =>
                {
                    if (Success)
                    {
                    }
                       
                });
            }
        }
    }

    /// <summary>
    /// leader board setting
    /// </summary>
    /// <param name="p_LBId"></param>
    /// <param name="p_Score"></param>
    public void SetLeaderBoardData(string p_LBId, int p_Score)
    {
        // The score is sent only for an authenticated user, and the success flag is not acted on.
        if (IsLogin())
        {
            ((PlayGamesPlatform)Social.Active).ReportScore(p_Score, p_LBId, (bool Success) =>
            {
                if (Success)
                {
                }

            });
        }
    }

    /// <summary>
    /// 기체 업글시 각 종과 클래스별 모든 기체를 업글 했을시 애적 달성을 체크
    /// </summary>
    public void AchievementMarchineUpgradeMax(ItemType p_Type, ClassType p_Class)
    {
        // Picks the id from item type and class and then unlocks it; any other type or class
        // leaves m_TempStr as it was before the call.
        if (p_Type == ItemType.SHIP)
        {
            switch (p_Class)
            {
                case ClassType.Normal:
                    m_TempStr = "YOUR_ACHIEVEMENT_ID_SHIP_NORMAL";
                    break;
                case ClassType.Rare:
                    m_TempStr = "YOUR_ACHIEVEMENT_ID_SHIP_RARE";
                    break;
                case ClassType.Unique:
                    m_TempStr = "YOUR_ACHIEVEMENT_ID_SHIP_UNIQUE";
                    break;
                case ClassType.Legend:
                    m_TempStr = "YOUR_ACHIEVEMENT_ID_SHIP_LEGEND";
                    break;
            }
        }
        else if (p_Type == ItemType.WING)
        {
            switch (p_Class)
            {
                case ClassType.Normal:
                    m_TempStr = "YOUR_ACHIEVEMENT_ID_WING_NORMAL";
                    break;
                case ClassType.Rare:
                    m_TempStr = "YOUR_ACHIEVEMENT_ID_WING_RARE";
                    break;
                case ClassType.Unique:
                    m_TempStr = "YOUR_ACHIEVEMENT_ID_WING_UNIQUE";
                    break;
                case ClassType.Legend:
                    m_TempStr = "YOUR_ACHIEVEMENT_ID_WING_LEGEND";
                    break;
            }
        }

        // Unlocks whichever id is now in m_TempStr.
        SetNormalAchievement(m_TempStr);
    }

    /// <summary>
    /// 뽑기
    /// </summary>
    public void LuckyBoxAchievement()
    {
        // Each draw adds one step to each of ten incremental achievements; every call skips ids
        // already unlocked in the cache.
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_01", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_02", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_03", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_04", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_05", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_06", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_07", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_08", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_09", 1);
        SetIncenmentAchievement("YOUR_LUCKYBOX_ACHIEVEMENT_ID_10", 1);
    }
}
