/*
 * Wraps the Facebook Unity SDK in one long-lived manager. It initialises the SDK on Awake, logs in
 * with publish permission, and keeps the current access token in a static field that the login,
 * refresh and logout paths overwrite or clear. After a successful login it fetches the user's
 * first name and a 128-pixel profile picture through two Graph calls and asks the battle UI to
 * redraw. Login, invite and screenshot-post each send a reward request through MessageManager only
 * while the matching counter in the user's reward info is below 1. Callbacks stored in fields let
 * callers run code after login or after a token refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using Facebook.Unity;
using CYNOVIA.Common.Utils;

public class FaceBookManager : DontDestroySingleton<FaceBookManager>
{
    /// <summary>
    /// loginUserId
    /// </summary>
    public string m_UserId;
    /// <summary>
    /// loginUserName
    /// </summary>
    public string m_UserName;
    /// <summary>
    /// user texture
    /// </summary>
    public Texture2D m_UserTexture;

    /// <summary>
    /// current access Token
    /// </summary>
    public static AccessToken m_AccessToken;
    /// <summary>
    /// facebook friends List
    /// </summary>
    public List<FacebookFriendData> m_FriendList = new List<FacebookFriendData>();
    /// <summary>
    /// Ids gathered by SetFriendList from the Graph result's data array and passed as the recipient
    /// list to the app request in UserFriendListCallBack; entries are appended and are not removed
    /// here.
    /// </summary>
    List<string> m_InviteFriendsIdList = new List<string>();

    /// <summary>
    /// after facebook login event Candler
    /// </summary>
    System.Action m_FriendListAction;
    /// <summary>
    /// Scratch reference to the current friend entry while SetFriendList walks the data array;
    /// afterwards it still points at the last entry.
    /// </summary>
    Dictionary<string, object> m_DataDic;
    /// <summary>
    /// friend data
    /// </summary>
    FacebookFriendData m_FriendData;
    /// <summary>
    /// after facebook access token refresh event Candler
    /// </summary>
    System.Action m_RefreshAction;
    /// <summary>
    /// screenshot share routine
    /// </summary>
    IEnumerator takeShotRoutine;
    /// <summary>
    /// str builder
    /// </summary>
    StringBuilder v_StrBuilder = new StringBuilder();
    /// <summary>
    /// to string list
    /// </summary>
    List<string> m_StrList = new List<string>();

    /// <summary>
    /// FB.Init runs only when the SDK is not yet initialised; otherwise OnInit will not be called,
    /// so an existing session's token is copied here directly. OnHideUnity is registered so SDK
    /// overlays pause the game.
    /// </summary>
    protected override void _Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(OnInit, OnHideUnity);
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                m_AccessToken = AccessToken.CurrentAccessToken;
            }
        }
    }

    void OnInit()
    {
        if (FB.IsLoggedIn)
        {
            m_AccessToken = AccessToken.CurrentAccessToken;
        }
    }

    /// <summary>
    /// The SDK calls this when its UI covers or uncovers the game; timeScale 0 freezes time-scaled
    /// updates while hidden, and 1 is restored on return whatever the scale was before.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (isGameShown)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }

    }

    /// <summary>
    /// login
    /// </summary>
    public void FBLogin(System.Action p_Action = null)
    {
        // Stored before login so OnLogIn can run it on success; a later FBLogin call replaces it,
        // and null means nothing extra runs.
        m_FriendListAction = p_Action;

        // Login asks for publish_actions directly, so no separate read-permission login happens
        // first.
        FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, OnLogIn);
    }

    /// <summary>
    /// login completed
    /// </summary>
    void OnLogIn(ILoginResult result)
    {
        // FB.IsLoggedIn, not the result object, decides success; a cancelled or failed login only
        // writes a log line.
        if (FB.IsLoggedIn)
        {
            m_AccessToken = AccessToken.CurrentAccessToken;
            // The reward request goes out only while the Login counter is below 1, so a user whose
            // counter is already 1 or more gets none.
            if (data_manager.instance.user_info.m_UserData.data.UserFacebookRewardInfo.Login < 1)
            {
                CYNOVIA.Common.Utils.DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_game_facebook_action_reward, new FacebookActionRequestPacket(101, "login"));
            }

            m_UserId = m_AccessToken.UserId;
            NormalSingleton<UIPopupSetting>.instance.OnFacebookConnectedCheck(true);

            // The profile fetch is started but not awaited, so m_FriendListAction can run before
            // the name and picture arrive.
            CallFaceBookUserProfile();

            if (m_FriendListAction != null)
            {
                m_FriendListAction();
            }
        }
        else
        {
            Debug.Log("Canceled Login");
        }
    }

    void CallPubilishPermitions()
    {
        if (FB.IsLoggedIn)
        {
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, OnLogInPublishPermitions);
        }
    }

    void OnLogInPublishPermitions(ILoginResult result)
    {
        // Reads the granted permissions from the current token rather than from the result, and
        // only logs the outcome.
        if (AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
        {
            Debug.Log("have publish actions");            
        }
        else
        {
            Debug.Log("no publish actions");
        }
    }

    /// <summary>
    /// facebook user profile call(image , userName)
    /// </summary>
    public void CallFaceBookUserProfile()
    {
        // Two independent Graph requests; their callbacks can arrive in either order and each one
        // updates only its own field.
        FB.API("/me?fields=id,first_name", HttpMethod.GET, UserNameCallBack);
        FB.API("/me/picture?type=square&height=128&width=128", Facebook.Unity.HttpMethod.GET, UserProfileImgCallBack);
    }

    /// <summary>
    /// user name Callback
    /// </summary>
    void UserNameCallBack(IResult result)
    {
        if (string.IsNullOrEmpty(result.Error))
        {
            // Appending an empty string turns the object value into text, so a null value becomes
            // an empty name.
            m_UserName = result.ResultDictionary["first_name"] + "";
        }
    }

    /// <summary>
    /// user profile image callback
    /// </summary>
    void UserProfileImgCallBack(IGraphResult result)
    {
        // On an error Texture is null, so the stored picture and the UI stay as they were.
        var pic = result.Texture;
        if (pic != null)
        {
            m_UserTexture = result.Texture;
            NormalSingleton<UIBattle>.instance.Reflash();
        }
    }

    /// <summary>
    /// friend list callBack
    /// </summary>
    void UserFriendListCallBack(IResult result)
    {
        if (string.IsNullOrEmpty(result.Error))
        {
            SetFriendList(result);
            // Sends the app request to every id collected by SetFriendList, using the same result
            // callback as InviteFriends.
            FB.AppRequest(
        "Call Me the Game!",
        m_InviteFriendsIdList,
        null,
        null,
        null,
        string.Empty,
        string.Empty,
        InviteFriendsCallback
    );
        }
    }

    /// <summary>
    /// set friend List
    /// </summary>
    /// <param name="result"></param>
    void SetFriendList(IResult result)
    {
        m_FriendList.Clear();
        // Expects a top-level "data" list whose entries are dictionaries that each carry an "id".
        Dictionary<string, object> aDic = result.ResultDictionary as Dictionary<string, object>;
        List<object> aList = (List<object>)aDic["data"];

        for (int i = 0; i < aList.Count; i++)
        {
            m_FriendData = new FacebookFriendData();
            m_DataDic = aList[i] as Dictionary<string, object>;
            // The as-cast gives null for an id that is not a string, and that null is added to the
            // list unchanged.
            m_InviteFriendsIdList.Add(m_DataDic["id"] as string);
        }
    }

    /// <summary>
    /// logout
    /// </summary>
    public void LogOut()
    {
        // After the SDK logout, the settings popup, picture, token and friend list are reset and
        // the battle UI redraws; m_UserId and m_UserName keep their values.
        FB.LogOut();
        NormalSingleton<UIPopupSetting>.instance.OnFacebookConnectedCheck(false);

        m_UserTexture = null;
        m_AccessToken = null;

        m_FriendList.Clear();
        NormalSingleton<UIBattle>.instance.Reflash();

    }

    /// <summary>
    /// FB Login Check
    /// </summary>
    /// <returns></returns>
    public bool IsFBLogin()
    {
        return FB.IsLoggedIn;
    }

    /// <summary>
    /// check access token expire
    /// </summary>
    public bool IsAccessTokenExpirationTimeCheck()
    {
        // Returns true while the token is still valid: an expiry of 10:00 checked at 10:05 gives
        // false. m_AccessToken must already be set by login, init or refresh.
        if (m_AccessToken.ExpirationTime < DateTime.Now)
        {

            return false;
        }
        else
        {

            return true;
        }
    }

    /// <summary>
    /// get facebook friend and my informaion
    /// </summary>
    public void GetFriendList()
    {
        // Shows the loading indicator, then sends the user id and token string so the friend list
        // is requested through MessageManager; this needs m_AccessToken to be set.
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_use);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_game_facebook_friendslist_send, new FaceBookFriendListRequestPacket(m_AccessToken.UserId, m_AccessToken.TokenString));
    }

    /// <summary>
    /// if accesstoken expire , Token refresh
    /// </summary>
    public void RefreshAccessToken(System.Action p_Action)
    {
        // Only one pending refresh action is kept, so a second call before the callback replaces
        // the first.
        m_RefreshAction = p_Action;
        FB.Mobile.RefreshCurrentAccessToken(RefreshCallback);
    }

    void RefreshCallback(IAccessTokenRefreshResult result)
    {
        if (FB.IsLoggedIn)
        {
            m_AccessToken = result.AccessToken;

            if (m_RefreshAction != null)
            {
                m_RefreshAction();
            }

        }
        else
        {
            // On failure the loading indicator is hidden and the stored action is not run.
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse);
        }
    }

    /// <summary>
    /// facebook friend Invitation
    /// </summary>
    public void InviteFriends()
    {
        if (FB.IsLoggedIn)
        {
            // No recipient list is passed, so recipients are chosen in the SDK's request dialog.
            FB.AppRequest(
        "Come play this great game!",
        null,
        null,
        null,
        null,
        string.Empty,
        string.Empty,
        InviteFriendsCallback
    );
        }
    }

    void InviteFriendsCallback(IAppRequestResult result)
    {
        // Errors and cancellations are ignored and leave the loading indicator untouched.
        if (result.Error != null)
        {
        }
        else if (!result.Cancelled)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_use);
            // Builds a comma-joined id list with a trailing comma: recipients a and b give "a,b,".
            v_StrBuilder.Remove(0, v_StrBuilder.Length);
            m_StrList = result.To.ToList();
            for (int i = 0; i < m_StrList.Count; i++)
            {
                v_StrBuilder.Append(m_StrList[i]);
                v_StrBuilder.Append(",");
            }
            // If the Invite reward was already claimed, the indicator shown above is hidden here;
            // otherwise it stays up while the reward request is pending.
            if (data_manager.instance.user_info.m_UserData.data.UserFacebookRewardInfo.Invite < 1)
            {
                CYNOVIA.Common.Utils.DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_game_facebook_action_reward, new FacebookActionRequestPacket(102, v_StrBuilder.ToString()));
            }
            else
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_notuse);
            }
        }
    }

    /// <summary>
    /// 지금 화면을 캡처해서 페이스북에 공유할려고
    /// </summary>
    public void PhotoMyShare()
    {
        if (FB.IsLoggedIn)
        {
            // Only one capture runs at a time; a pending one is stopped before the new one starts.
            if (takeShotRoutine != null)
            {
                StopCoroutine(takeShotRoutine);
            }
            takeShotRoutine = TakeShotShareRoutine();
            StartCoroutine(takeShotRoutine);
        }
    }

    private IEnumerator TakeShotShareRoutine()
    {
        // ReadPixels has to run after the frame has rendered, so the capture waits for end of
        // frame.
        yield return Yielders.EndOfFrame;
        int width = Screen.width;
        int height = Screen.height;
        // Captures the whole screen without alpha: a 1920x1080 screen gives a 1920x1080 PNG.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();

        var wwwForm = new WWWForm();
        // Time.time gives each capture in a session its own file name.
        string picName = "GalaxyBug_" + Time.time + ".png";
        wwwForm.AddBinaryData("image", screenshot, picName);

        // Uploads the PNG as the "image" field of a POST to me/photos; the result goes to
        // PostPicCallback.
        FB.API("me/photos", Facebook.Unity.HttpMethod.POST, PostPicCallback, wwwForm);
    }

    /// <summary>
    /// 지금 캡쳐해서 보낸 이미지의 결과
    /// </summary>
    /// <param name="result"></param>
    private void PostPicCallback(IGraphResult result)
    {
        // Errors are ignored; the loading indicator is shown only when a reward request follows.
        if (result.Error != null)
        {
        }
        else if (data_manager.instance.user_info.m_UserData.data.UserFacebookRewardInfo.Post < 1)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_loadindicator_use);
            CYNOVIA.Common.Utils.DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_game_facebook_action_reward, new FacebookActionRequestPacket(103, "post"));
        }
    }
}
