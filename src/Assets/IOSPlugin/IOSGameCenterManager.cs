/*
 * Connects the game to iOS Game Center through Unity's Social API. It logs the player in, shows
 * the achievements and leaderboard screens, reports achievement progress and best scores, and
 * copies the local user's profile into the shared user data. Login runs on MessageManager messages
 * registered in _Awake: a success passes control to LoginSystem in the server-login state, and a
 * failure checks the network, then either shows an error popup that reloads the logo scene or
 * falls back to guest login. After play, AchieveIngameDataSend loads the current achievements,
 * merges them into the static _achievementDict cache, and only then reports progress, so each
 * increment is added to the cached percentage.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

using CYNOVIA.Common.Utils;

using ax.util; 
public class IOSGameCenterManager :DontDestroySingleton<IOSGameCenterManager>
{
    /// <summary>
    /// Set true on a login success, or when the app regains focus with an already authenticated
    /// user; cleared by InitGameCenterManager and by the guest fallback. IsLogin() does not read
    /// this flag, it asks the platform directly.
    /// </summary>
    public bool m_IsLogin { get; set; }
    /// <summary>
    /// Once this is guest, LoginGameCenter skips authentication and goes straight to the failure
    /// path until InitGameCenterManager resets it to etc.
    /// </summary>
    public Login_User_Type m_IOS_LoginType = Login_User_Type.etc;

    /// <summary>
    /// Keeps the running network check so that a repeated failure message can stop it before
    /// starting another, leaving only one callback able to change the login state.
    /// </summary>
    private IEnumerator m_NetworkRoutine;

    public long m_StoryModeHighScore;
    public long m_BossModeHighScore;
    public long m_TotalHighScore;

    public SocialUserData m_MyGameCenterData;

    //업적 데이터
    public static readonly AchievementData m_Achieve_BugHunter1 = new AchievementData("Bug_hunter_I", 300);
    /// <summary>
    /// Each entry pairs an achievement id with the number of steps that completes it;
    /// reportProgress turns an increment into percent with this count, so for Bug_hunter_II with
    /// 500 steps, 50 kills add 10 percent.
    /// </summary>
    public static readonly AchievementData m_Achieve_BugHunter2 = new AchievementData("Bug_hunter_II", 500);
    public static readonly AchievementData m_Achieve_BugHunter3 = new AchievementData("Bug_hunter_III", 200);
    public static readonly AchievementData m_Achieve_BugHunter4 = new AchievementData("Bug_hunter_IV", 50);

    public static readonly AchievementData m_Achieve_BugBuster1 = new AchievementData("Bug_buster_I", 1000);
    public static readonly AchievementData m_Achieve_BugBuster2 = new AchievementData("Bug_buster_II", 1000);
    public static readonly AchievementData m_Achieve_BugBuster3 = new AchievementData("Bug_buster_III", 1000);
    public static readonly AchievementData m_Achieve_BugBuster4 = new AchievementData("Bug_buster_IV", 300);

    public static readonly AchievementData m_Achieve_BugSlayer1 = new AchievementData("Bug_slayer_I", 5000);
    public static readonly AchievementData m_Achieve_BugSlayer2 = new AchievementData("Bug_slayer_II", 5000);
    public static readonly AchievementData m_Achieve_BugSlayer3 = new AchievementData("Bug_slayer_III", 5000);
    public static readonly AchievementData m_Achieve_BugSlayer4 = new AchievementData("Bug_slayer_IV", 1000);

    public static readonly AchievementData m_Achieve_BugSlaughterer1 = new AchievementData("Bug_slaughterer_I", 10000);
    public static readonly AchievementData m_Achieve_BugSlaughterer2 = new AchievementData("Bug_slaughterer_II", 10000);
    public static readonly AchievementData m_Achieve_BugSlaughterer3 = new AchievementData("Bug_slaughterer_III", 10000);
    public static readonly AchievementData m_Achieve_BugSlaughterer4 = new AchievementData("Bug_slaughterer_IV", 2000);

    public static readonly AchievementData m_Achieve_BossHunter1 = new AchievementData("Boss_Hunter_I", 100);
    public static readonly AchievementData m_Achieve_BossHunter2 = new AchievementData("Boss_Hunter_II", 500);

    /// <summary>
    /// LuckyBoxAchievement adds one step to all ten tiers per call, so Lucky_Guy_I (10 steps) gains
    /// 10 percent per box while Lucky_Guy_X (100 steps) gains 1 percent.
    /// </summary>
    public static readonly AchievementData m_Achieve_LuckyGuy1 = new AchievementData("Lucky_Guy_I", 10);
    public static readonly AchievementData m_Achieve_LuckyGuy2 = new AchievementData("Lucky_Guy_II", 20);
    public static readonly AchievementData m_Achieve_LuckyGuy3 = new AchievementData("Lucky_Guy_III", 30);
    public static readonly AchievementData m_Achieve_LuckyGuy4 = new AchievementData("Lucky_Guy_IV", 40);
    public static readonly AchievementData m_Achieve_LuckyGuy5 = new AchievementData("Lucky_Guy_V", 50);
    public static readonly AchievementData m_Achieve_LuckyGuy6 = new AchievementData("Lucky_Guy_VI", 60);
    public static readonly AchievementData m_Achieve_LuckyGuy7 = new AchievementData("Lucky_Guy_VII", 70);
    public static readonly AchievementData m_Achieve_LuckyGuy8 = new AchievementData("Lucky_Guy_VIII", 80);
    public static readonly AchievementData m_Achieve_LuckyGuy9 = new AchievementData("Lucky_Guy_IX", 90);
    public static readonly AchievementData m_Achieve_LuckyGuy10 = new AchievementData("Lucky_Guy_X", 100);

    public static readonly AchievementData m_Achieve_Collector1 = new AchievementData("Collector_I", 100);
    public static readonly AchievementData m_Achieve_Collector2 = new AchievementData("Collector_II", 300);
    public static readonly AchievementData m_Achieve_Collector3 = new AchievementData("Collector_III", 1000);

    public static readonly AchievementData m_Achieve_BestCollector1 = new AchievementData("Best_collector_I", 2500);
    public static readonly AchievementData m_Achieve_BestCollector2 = new AchievementData("Best_collector_II", 5000);
    public static readonly AchievementData m_Achieve_BestCollector3 = new AchievementData("Best_collector_III", 10000);

    /// <summary>
    /// Lookup table scanned by getAchievementData. The pilot and technician ids reported elsewhere
    /// are not listed here because they only go through the id-only reportProgress overload, which
    /// needs no step count.
    /// </summary>
    private readonly AchievementData[] _achievements = {
        m_Achieve_BugHunter1, m_Achieve_BugHunter2, m_Achieve_BugHunter3, m_Achieve_BugHunter4,
        m_Achieve_BugBuster1, m_Achieve_BugBuster2, m_Achieve_BugBuster3, m_Achieve_BugBuster4,
        m_Achieve_BugSlayer1, m_Achieve_BugSlayer2, m_Achieve_BugSlayer3, m_Achieve_BugSlayer4,
        m_Achieve_BugSlaughterer1, m_Achieve_BugSlaughterer2, m_Achieve_BugSlaughterer3, m_Achieve_BugSlaughterer4,
        m_Achieve_BossHunter1, m_Achieve_BossHunter2,
        m_Achieve_LuckyGuy1, m_Achieve_LuckyGuy2, m_Achieve_LuckyGuy3, m_Achieve_LuckyGuy4, m_Achieve_LuckyGuy5,
        m_Achieve_LuckyGuy6, m_Achieve_LuckyGuy7, m_Achieve_LuckyGuy8, m_Achieve_LuckyGuy9, m_Achieve_LuckyGuy10,
        m_Achieve_Collector1, m_Achieve_Collector2, m_Achieve_Collector3,
        m_Achieve_BestCollector1, m_Achieve_BestCollector2, m_Achieve_BestCollector3
    };

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _ReportAchievement(string achievementID, float progress);

    #region ## 초기화 ##
    /// <summary>
    /// Registers the message receivers first, then resets the login state to not logged in with
    /// type etc.
    /// </summary>
    protected override void _Awake()
    {
        InitMessageManager();
        InitGameCenterManager();
    }

    /// <summary>
    /// Resetting the type to etc is what lets LoginGameCenter try real authentication again after
    /// an earlier guest fallback.
    /// </summary>
    public void InitGameCenterManager()
    {
        m_IsLogin = false;
        m_IOS_LoginType = Login_User_Type.etc;
    }

    private void InitMessageManager()
    {
        // All four login messages are routed to MessageHandler_Enum, which LoginGameCenter also
        // calls directly with the same codes.
        DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_Enum, (e_message_manager.e_message_gamecenter_login_access),
                                                                                                    (e_message_manager.e_message_gamecenter_login_success),
                                                                                                    (e_message_manager.e_message_gamecenter_login_failed),
                                                                                                    (e_message_manager.e_message_gamecenter_logout));
    }

    /// <summary>
    /// Central login state machine: access starts authentication, success and failure set both this
    /// class and LoginSystem to the resulting user type, and the server-login state is assigned
    /// last so LoginSystem proceeds with the type already in place.
    /// </summary>
    private void MessageHandler_Enum(e_message_manager p_Msg, object p_param)
    {
        switch (p_Msg)
        {
            case e_message_manager.e_message_gamecenter_login_access:
                LoginGameCenter();
                break;
            case e_message_manager.e_message_gamecenter_login_success:
                // Copies the profile before the state change so later login steps can read the
                // player's Game Center data.
                GetIOSUserData();
                GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
                m_IsLogin = true;
                NormalSingleton<LoginSystem>.instance.m_Login_User_Type = Login_User_Type.etc;
                m_IOS_LoginType = Login_User_Type.etc;
                NormalSingleton<LoginSystem>.instance._Login_State = LoginState.Login_Server;
                break;
            case e_message_manager.e_message_gamecenter_login_failed:
                // Copies the profile only if the platform still reports an authenticated user.
                GetIOSUserData();
                // Stops any earlier check so that two overlapping failures cannot both act on the
                // result.
                if(m_NetworkRoutine != null)
                {
                    StopCoroutine(m_NetworkRoutine);
                }
                m_NetworkRoutine = DontDestroySingleton<ServerManager>.instance.checkInternetConnection(isConnected =>
                {
                    // Both the server connectivity result and the local network state must pass;
                    // if either fails, the popup is shown instead of falling back to guest.
                    if (!isConnected || !GallgUtility.CheckNetworkState())
                    {
                        // Network not available
                        NormalSingleton<UIPopupInfo>.instance.SetPopupErrorInfo(UIPopupInfo.PopupInfoType.Button1,
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Title_Msg_Arr), // 에러!
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_NetworkError_Msg_Arr), // 네트워크 에러 입니다.
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr),
                                GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_OK_Msg_Arr), GallgDefine.GetLocalNetworkErrorMsg(GallgDefine.NetErrorLocalMsg.DEF_Server_Error_Cancel_Msg_Arr), delegate
                                 {
                                     // The LogoScene reload runs through CoroutineHelper instead
                                     // of directly inside the popup's button callback.
                                     AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_frame(delegate
                                     {
                                         UnityEngine.SceneManagement.SceneManager.LoadScene("LogoScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
                                     });
                                 }
                                , null);
                    }
                    else
                    {
                        // With the network available, a failed Game Center login becomes guest
                        // play, and the guest type also blocks later LoginGameCenter attempts.
                        m_IsLogin = false;
                        NormalSingleton<LoginSystem>.instance.m_Login_User_Type = Login_User_Type.guest;
                        m_IOS_LoginType = Login_User_Type.guest;
                        NormalSingleton<LoginSystem>.instance._Login_State = LoginState.Login_Server;
                    }
                });
                StartCoroutine(m_NetworkRoutine);
                break;
            // Logout is received but changes no state.
            case e_message_manager.e_message_gamecenter_logout:
                break;
        }
    }

    private void release_message_manager()
    {
        MessageManager.SAFE_RemoveAllReceiver(MessageHandler_Enum);
    }

    /// <summary>
    /// Filled by both AddAchieveMentQueue overloads with an id and the target percent to send.
    /// </summary>
    public Queue<AchievementSendData> m_AchievementQueue = new Queue<AchievementSendData>();
    #endregion

    #region ## 게임 센터 로그인 체크 ##

    void LoginGameCenter()
    {
        if (!Social.Active.localUser.authenticated)
        {
            // Installs GameCenterPlatform as the active social platform before the local user is
            // inspected or authenticated.
            Social.Active = new GameCenterPlatform();

            // An empty first piece of the local user's string form, split on '-', sends the flow
            // to the failure path without calling Authenticate.
            string[] temp = Social.localUser.ToString().Split('-');

            if (m_IOS_LoginType == Login_User_Type.guest || (string.IsNullOrEmpty(temp[0])))
            {
                MessageHandler_Enum(e_message_manager.e_message_gamecenter_login_failed, null);
            }
            else
            {
                // The callback's success flag is not used; the outcome is read from
                // localUser.authenticated instead.
                Social.Active.Authenticate(Social.localUser, (bool p_Success) =>
                {
                    if (Social.localUser.authenticated)
                    {
                        MessageHandler_Enum(e_message_manager.e_message_gamecenter_login_success, null);
                    }
                    else
                    {
                        MessageHandler_Enum(e_message_manager.e_message_gamecenter_login_failed, null);
                    }
                });
            }
        }
        else
        {
            // An already authenticated user goes straight to the success path, which re-copies the
            // profile and re-enters server login.
            MessageHandler_Enum(e_message_manager.e_message_gamecenter_login_success, null);
        }
    }


    /// <summary>
    /// Bypasses the message flow: only the caller's callback learns the result, and no login fields
    /// here are updated.
    /// </summary>
    public void LoginGameCenterAction(System.Action<bool> p_ResultAction)
    {
        Social.localUser.Authenticate(p_ResultAction);
    }

    void LogoutGameCenter()
    {
        if (Social.localUser.authenticated)
        {
            m_IsLogin = false;
        }
    }

    /// <summary>
    /// Can disagree with m_IsLogin, for example right after a sign-in that completed outside the
    /// message flow, until OnApplicationFocus syncs the flag.
    /// </summary>
    public bool IsLogin()
    {
        return Social.localUser.authenticated;
    }
    #endregion

    #region ## 게임 센터 업적 체크 ##
    public void ShowAchievements_GameCenter()
    {
        if (Social.localUser.authenticated)
            Social.ShowAchievementsUI();
    }

    #endregion

    #region ## 게임 센터 리더 보드 체크 ##
    public void ShowLeaderBoard_GameCenter()
    {
        if (Social.localUser.authenticated)
            Social.ShowLeaderboardUI();
    }
    #endregion

    /// <summary>
    /// Static cache of loaded achievements keyed by id; reportProgress writes new percentages into
    /// these cached objects so that later increments build on them.
    /// </summary>
    public static Dictionary<string, IAchievement> _achievementDict = new Dictionary<string, IAchievement>();

    public delegate void LoadAchievementsHandler(int handlerArgument);

    /// <summary>
    /// Returns true as soon as the request is sent; the data arrives later in
    /// onAchievementsLoadComplete, so the cache is not filled when this returns.
    /// </summary>
    public bool GetLoadAchievementsData()
    {
        if (Social.localUser.authenticated)
        {
            Social.LoadAchievements(onAchievementsLoadComplete);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same request with a caller-supplied callback instead of the cache merge;
    /// AchieveIngameDataSend uses this to chain the merge and the reporting.
    /// </summary>
    public bool GetLoadAchievementsDataAction(System.Action<IAchievement[]> p_Action = null)
    {
        if (Social.localUser.authenticated)
        {
            Social.LoadAchievements(p_Action);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Merges a loaded list into the cache: new ids are added, and known ids keep their stored
    /// object but take the freshly loaded percentage.
    /// </summary>
    void onAchievementsLoadComplete(IAchievement[] achievements)
    {
        if (achievements == null)
        {
            return;
        }

        for(int i = 0; i < achievements.Length; i ++)
        {
            if (!_achievementDict.ContainsKey(achievements[i].id))
            {
                _achievementDict.Add(achievements[i].id, achievements[i]);
            }
            else if(_achievementDict.TryGetValue(achievements[i].id, out m_TempValue))
            {
                // Copies the new percentage onto the object already cached; the reassignment
                // writes the same reference back under the same key.
                m_TempValue.percentCompleted = achievements[i].percentCompleted;
                _achievementDict[achievements[i].id] = m_TempValue;
            }
        }
    }

    /// <summary>
    /// Scratch fields used only as out targets for TryGetValue.
    /// </summary>
    private IAchievement m_TempValue = null;
    private IAchievement m_ValueAchievement = null;
    /// <summary>
    /// Returns null when the cache is empty or the id is absent; reportProgress and
    /// AddAchieveMentQueue treat null as 0 percent.
    /// </summary>
    public IAchievement getAchievement(string id)
    {
        if (_achievementDict.Count <= 0)
        {
            return null;
        }

        if (_achievementDict.TryGetValue(id, out m_ValueAchievement))
        {
            return m_ValueAchievement;
        }

        return null;
    }

    /// <summary>
    /// Linear search of _achievements by id; returns null when the id is not in the table.
    /// </summary>
    public AchievementData getAchievementData(string id)
    {
        for(int i = 0; i < _achievements.Length; i ++)
        {
            AchievementData item = _achievements[i];
            if (item.id == id)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Scratch state shared by reportProgress and AddAchieveMentQueue, overwritten on each call.
    /// </summary>
    IAchievement achievement = null;
    double m_achiveValue = 0;
    /// <summary>
    /// Adds p_StepValue steps as a percentage of the achievement's step total to its cached
    /// percentage. Example: Bug_hunter_I has 300 steps, is cached at 20 percent, and receives 30
    /// steps, giving 20 + 30 / 300 * 100 = 30 percent.
    /// </summary>
    public void reportProgress(string id, int p_StepValue)
    {
        if (Social.localUser.authenticated)
        {
            achievement = getAchievement(id);
            if (achievement == null)
            {
                m_achiveValue = 0.0;
            }
            else
            {
                // An achievement already at 100 percent is not reported again.
                if (achievement.percentCompleted >= 100)
                    return;

                m_achiveValue = achievement.percentCompleted;
            }
            // The cast to double avoids integer division, which would make 30 / 300 equal 0.
            m_achiveValue += (double)p_StepValue / getAchievementData(id).m_Maxsteps * 100;

            // Updating the cached object lets a second call in the same batch start from this
            // value. An id that is not cached gets no entry, so each call for it starts again from
            // 0.
            if (achievement != null)
                achievement.percentCompleted = m_achiveValue;

            Social.Active.ReportProgress(id, m_achiveValue, null);
        }
    }

    /// <summary>
    /// Reports 100 percent outright, completing the achievement in one call; stage and upgrade
    /// achievements use this overload.
    /// </summary>
    public void reportProgress(string id)
    {
        if (Social.localUser.authenticated)
        {
            Social.Active.ReportProgress(id, 100.0f, null);
        }
    }

    /// <summary>
    /// Computes the same percentage as the step-based reportProgress, but enqueues it as a float
    /// instead of sending it, and leaves the cached percentage unchanged.
    /// </summary>
    public void AddAchieveMentQueue(string p_Id, int p_Value)
    {
        if (Social.localUser.authenticated)
        {
            achievement = getAchievement(p_Id);
            if (achievement == null)
            {
                m_achiveValue = 0.0;
            }
            else
            {
                if (achievement.percentCompleted >= 100)
                    return;

                m_achiveValue = achievement.percentCompleted;
            }
            m_achiveValue += (double)p_Value / getAchievementData(p_Id).m_Maxsteps * 100;

            m_AchievementQueue.Enqueue(new AchievementSendData(p_Id, (float)m_achiveValue));

        }

    }

    /// <summary>
    /// Queues full completion without checking authentication.
    /// </summary>
    public void AddAchieveMentQueue(string p_Id)
    {
        m_AchievementQueue.Enqueue(new AchievementSendData(p_Id, 100.0f));
    }

    #region ## 게임 센터 리더보드 점수 체크 ##
    /// <summary>
    /// Sends a score only when it beats the best value stored locally under the leaderboard id. For
    /// example, a stored 5000 and a score of 4800 send nothing. The local copy is saved as an int,
    /// while the full long value is sent.
    /// </summary>
    public void ReportScore(string LeaderBoardId, long score)
    {
        if (Social.localUser.authenticated)
        {
            long temp_Score = 0;
            temp_Score = game_local_data.get_local_data_int(LeaderBoardId);

            if (temp_Score < score)
            {
                game_local_data.set_local_data_int(LeaderBoardId, (int)score);

                Social.ReportScore(score, LeaderBoardId, (bool Success) =>
                {
                });
            }
        }
    }
    #endregion

    #region # 유저 정보
    /// <summary>
    /// Copies the five profile fields into data_manager's user info; does nothing while the user is
    /// not authenticated.
    /// </summary>
    private void GetIOSUserData()
    {
        if (Social.localUser.authenticated)
        {
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_Id = Social.localUser.id;
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_Image = Social.localUser.image;
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_IsFriend = Social.localUser.isFriend;
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_UserState = Social.localUser.state;
            DontDestroySingleton<data_manager>.instance.user_info.m_SocialUserData.m_UserName = Social.localUser.userName;
        }
    }

    #endregion

    #region ## 게임 센터 게임 플레이 업적 캐싱 처리 ##

    /// <summary>
    /// Captured in AchieveIngameDataSend and read later in SetStageAchievementIOS, once the
    /// asynchronous achievement load completes.
    /// </summary>
    int v_StageNumber = 0;
    System.Action<IAchievement[]> m_Action = null;
    /// <summary>
    /// Captures the stage count, then loads achievements; the callback merges them into the cache
    /// first so that reportProgress adds onto current values, then sends progress and scores.
    /// </summary>
    public void AchieveIngameDataSend(bool p_IsPlanet = false)
    {
        v_StageNumber = NormalSingleton<StageManager>.instance.AccumelageStageNumber;

        m_Action = (IAchievement[] achievements) =>
        {
            onAchievementsLoadComplete(achievements);
            SetAcionAchieveMentsIOS(p_IsPlanet);
        };
        // When not authenticated, the callback never runs, so the in-game counters are not
        // reported and InitSocialAchievementData is not called.
        if (!GetLoadAchievementsDataAction(m_Action))
            return;
    }

    /// <summary>
    /// Feeds each counter into every tier of its family with the same count, because each tier has
    /// its own step total. Example: 50 beetles add 25 percent to Bug_hunter_III (200 steps) and 5
    /// percent to Bug_buster_III (1000 steps).
    /// </summary>
    private void SetAcionAchieveMentsIOS(bool p_IsPlanet = false)
    {
        Ingame_Infomation_Data l_IngameInfo = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;

        if (l_IngameInfo.m_Social_BugAccumulateCount > 0)
        {
            reportProgress("Bug_hunter_I", l_IngameInfo.m_Social_BugAccumulateCount);
            reportProgress("Bug_buster_I", l_IngameInfo.m_Social_BugAccumulateCount);
            reportProgress("Bug_slayer_I", l_IngameInfo.m_Social_BugAccumulateCount);
            reportProgress("Bug_slaughterer_I", l_IngameInfo.m_Social_BugAccumulateCount);
        }

        if (l_IngameInfo.m_Social_BlowFlyAccumulateCount > 0)
        {
            reportProgress("Bug_hunter_II", l_IngameInfo.m_Social_BlowFlyAccumulateCount);
            reportProgress("Bug_buster_II", l_IngameInfo.m_Social_BlowFlyAccumulateCount);
            reportProgress("Bug_slayer_II", l_IngameInfo.m_Social_BlowFlyAccumulateCount);
            reportProgress("Bug_slaughterer_II", l_IngameInfo.m_Social_BlowFlyAccumulateCount);
        }

        if (l_IngameInfo.m_Social_BeetleAccumulateCount > 0)
        {
            reportProgress("Bug_hunter_III", l_IngameInfo.m_Social_BeetleAccumulateCount);
            reportProgress("Bug_buster_III", l_IngameInfo.m_Social_BeetleAccumulateCount);
            reportProgress("Bug_slayer_III", l_IngameInfo.m_Social_BeetleAccumulateCount);
            reportProgress("Bug_slaughterer_III", l_IngameInfo.m_Social_BeetleAccumulateCount);
        }

        if (l_IngameInfo.m_Social_BugKingAccumulateCount > 0)
        {
            reportProgress("Bug_hunter_IV", l_IngameInfo.m_Social_BugKingAccumulateCount);
            reportProgress("Bug_buster_IV", l_IngameInfo.m_Social_BugKingAccumulateCount);
            reportProgress("Bug_slayer_IV", l_IngameInfo.m_Social_BugKingAccumulateCount);
            reportProgress("Bug_slaughterer_IV", l_IngameInfo.m_Social_BugKingAccumulateCount);
        }

        if (l_IngameInfo.m_Social_BossAccumulateCount > 0)
        {
            reportProgress("Boss_Hunter_I", l_IngameInfo.m_Social_BossAccumulateCount);
            reportProgress("Boss_Hunter_II", l_IngameInfo.m_Social_BossAccumulateCount);
        }

        if (l_IngameInfo.m_Social_ItemBoxAccumulateCount > 0)
        {
            reportProgress("Collector_I", l_IngameInfo.m_Social_ItemBoxAccumulateCount);
            reportProgress("Collector_II", l_IngameInfo.m_Social_ItemBoxAccumulateCount);
            reportProgress("Collector_III", l_IngameInfo.m_Social_ItemBoxAccumulateCount);

            reportProgress("Best_collector_I", l_IngameInfo.m_Social_ItemBoxAccumulateCount);
            reportProgress("Best_collector_II", l_IngameInfo.m_Social_ItemBoxAccumulateCount);
            reportProgress("Best_collector_III", l_IngameInfo.m_Social_ItemBoxAccumulateCount);
        }

        // Stage achievements are skipped when p_IsPlanet is true.
        if (!p_IsPlanet)
            SetStageAchievementIOS();

        // Only story and boss modes have leaderboards here; a positive score in any other mode is
        // not reported.
        if (l_IngameInfo.m_Score > 0)
        {
            if (l_IngameInfo.m_IngameType == IngameType.StoryMode)
            {
                ReportScore("Score_StoryMode_0001",
                        l_IngameInfo.m_Score);
            }
            else if (l_IngameInfo.m_IngameType == IngameType.BossMode)
            {
                ReportScore("Score_BossMode_0001",
                        l_IngameInfo.m_Score);
            }
        }


        // Called last, after every progress and score report has been issued from the counters
        // read above.
        DontDestroySingleton<InGameDataManager>.instance.InitSocialAchievementData();
    }
    #endregion

    #region ## 게임 센터 게임 진행 스테이지 업적 ##

    /// <summary>
    /// The thresholds are cumulative and each one reached completes its achievement. For example,
    /// stage 45 reports Skilled_pilot_I to III and Best_pilot_I, and does so again on every send.
    /// </summary>
    void SetStageAchievementIOS()
    {
        if (!IsLogin())
            return;

        if (v_StageNumber >= 10) reportProgress("Skilled_pilot_I");
        if (v_StageNumber >= 20) reportProgress("Skilled_pilot_II");
        if (v_StageNumber >= 30) reportProgress("Skilled_pilot_III");
        if (v_StageNumber >= 40) reportProgress("Best_pilot_I");
        if (v_StageNumber >= 50) reportProgress("Best_pilot_II");
        if (v_StageNumber >= 60) reportProgress("Best_pilot_III");
        if (v_StageNumber >= 70) reportProgress("Legendary_pilot_I");
        if (v_StageNumber >= 80) reportProgress("Legendary_pilot_II");
        if (v_StageNumber >= 100) reportProgress("Legendary_pilot_III");
    }
    #endregion

    /// <summary>
    /// Holds the id chosen by AchievementMarchineUpgradeMax.
    /// </summary>
    private string m_TempStr = string.Empty;

    #region ## 능력치 최고치 달성 시 ##

    public void AchievementMarchineUpgradeMax(ItemType p_Type, ClassType p_Class)
    {
        if (p_Type == ItemType.SHIP)
        {
            switch (p_Class)
            {
                case ClassType.Normal:
                    m_TempStr = "The_best_technician_I";
                    break;
                case ClassType.Rare:
                    m_TempStr = "The_best_technician_II";
                    break;
                case ClassType.Unique:
                    m_TempStr = "The_best_technician_III";
                    break;
                case ClassType.Legend:
                    m_TempStr = "The_best_technician_IV";
                    break;
            }
        }

        else if (p_Type == ItemType.WING)
        {
            switch (p_Class)
            {
                case ClassType.Normal:
                    m_TempStr = "Technician_I";
                    break;
                case ClassType.Rare:
                    m_TempStr = "Technician_II";
                    break;
                case ClassType.Unique:
                    m_TempStr = "Technician_III";
                    break;
                case ClassType.Legend:
                    m_TempStr = "Technician_IV";
                    break;
            }
        }

        reportProgress(m_TempStr);
    }
    #endregion

    #region 행운상자 구매 및 프로토 스킬북 구매 시 호출 업적.
    /// <summary>
    /// Each call counts as one step for all ten Lucky_Guy tiers.
    /// </summary>
    public void LuckyBoxAchievement()
    {
        reportProgress("Lucky_Guy_I", 1);
        reportProgress("Lucky_Guy_II", 1);
        reportProgress("Lucky_Guy_III", 1);
        reportProgress("Lucky_Guy_IV", 1);
        reportProgress("Lucky_Guy_V", 1);
        reportProgress("Lucky_Guy_VI", 1);
        reportProgress("Lucky_Guy_VII", 1);
        reportProgress("Lucky_Guy_VIII", 1);
        reportProgress("Lucky_Guy_IX", 1);
        reportProgress("Lucky_Guy_X", 1);
    }
    #endregion

    #region

    /// <summary>
    /// On regaining focus, picks up a Game Center login that happened outside the message flow. It
    /// sets the flag, which makes this run once per such login, copies the profile, and tells an
    /// open settings popup in LobbyScene that the connection is now made.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            if (!m_IsLogin && Social.localUser.authenticated)
            {
                m_IsLogin = true;
                GetIOSUserData();
                if (string.Equals(GallgUtility.GetCurrentSceneName(), "LobbyScene") && NormalSingleton<UIPopupSetting>.instance.isActiveAndEnabled)
                    NormalSingleton<UIPopupSetting>.instance.OnSnsCenterConnectedCheck(true);
            }
        }
    }

    #endregion
}
