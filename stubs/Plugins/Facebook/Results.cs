// Plain stand-in for the Facebook SDK's results and access token: every result here is an error with no data, and there is no token.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
        bool Cancelled { get; }
        IEnumerable<string> To { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    class FacebookResult : ILoginResult, IGraphResult, IAppRequestResult, IAccessTokenRefreshResult
    {
        public FacebookResult(string p_Error)
        {
            Error = p_Error;
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
        public Texture2D Texture { get { return null; } }
        public bool Cancelled { get { return false; } }
        public IEnumerable<string> To { get { return new string[0]; } }
        public AccessToken AccessToken { get { return null; } }
    }

    public class AccessToken
    {
        // The token of the logged-in user: none, as nobody logs in here.
        public static AccessToken CurrentAccessToken { get; set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }
}
