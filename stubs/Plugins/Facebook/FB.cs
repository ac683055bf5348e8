// Plain stand-in for the Facebook SDK (Facebook.Unity): there is no Facebook service here. FB.Init reports it is initialized,
// nobody is ever logged in, and logging in, Graph API calls, app requests and token refreshes answer with an error.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool p_IsUnityShown);

    public delegate void FacebookDelegate<T>(T p_Result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST
    }

    public static class FB
    {
        const string m_NoService = "Facebook is not available: this is a plain stand-in that cannot sign in or reach Facebook.";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate p_OnInitComplete, HideUnityDelegate p_OnHideUnity)
        {
            IsInitialized = true;
            p_OnInitComplete();
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> p_Permissions, FacebookDelegate<ILoginResult> p_Callback)
        {
            p_Callback(new FacebookResult(m_NoService));
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void API(string p_Query, HttpMethod p_Method, FacebookDelegate<IGraphResult> p_Callback, WWWForm p_FormData = null)
        {
            p_Callback(new FacebookResult(m_NoService));
        }

        public static void AppRequest(string p_Message, IEnumerable<string> p_To, IEnumerable<object> p_Filters, IEnumerable<string> p_ExcludeIds,
            int? p_MaxRecipients, string p_Data, string p_Title, FacebookDelegate<IAppRequestResult> p_Callback)
        {
            p_Callback(new FacebookResult(m_NoService));
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> p_Callback)
            {
                p_Callback(new FacebookResult(m_NoService));
            }
        }
    }
}
