// Plain stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms and its GameCenter platform): there is no
// social service here. Social forwards to Social.Active, whose local user is never signed in; sign-in answers false, achievements
// and scores are not recorded (their callbacks answer false), achievement lists are empty.
using System;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState
    {
        Offline
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> p_Callback);
        void Authenticate(Action<bool, string> p_Callback);
        bool authenticated { get; }
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void Authenticate(ILocalUser p_User, Action<bool> p_Callback);
        void LoadAchievements(Action<IAchievement[]> p_Callback);
        void ReportProgress(string p_AchievementId, double p_Progress, Action<bool> p_Callback);
        void ReportScore(long p_Score, string p_Board, Action<bool> p_Callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    // A local user who is not signed in and cannot sign in: Authenticate answers false with p_Error.
    public class LocalUser : ILocalUser
    {
        private readonly string m_Error;

        public LocalUser(string p_Error)
        {
            m_Error = p_Error;
        }

        public string userName { get { return string.Empty; } }
        public string id { get { return string.Empty; } }
        public bool isFriend { get { return false; } }
        public UserState state { get { return UserState.Offline; } }
        public Texture2D image { get { return null; } }
        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> p_Callback)
        {
            p_Callback(false);
        }

        public void Authenticate(Action<bool, string> p_Callback)
        {
            p_Callback(false, m_Error);
        }
    }

    // The platform Social.Active starts with: nobody signed in, nothing recorded.
    public class Local : ISocialPlatform
    {
        private readonly ILocalUser m_LocalUser;

        public Local() : this("No social platform is available here: nobody can sign in.")
        {
        }

        protected Local(string p_Error)
        {
            m_LocalUser = new LocalUser(p_Error);
        }

        public ILocalUser localUser { get { return m_LocalUser; } }

        public void Authenticate(ILocalUser p_User, Action<bool> p_Callback)
        {
            p_User.Authenticate(p_Callback);
        }

        public void LoadAchievements(Action<IAchievement[]> p_Callback)
        {
            p_Callback(new IAchievement[0]);
        }

        public void ReportProgress(string p_AchievementId, double p_Progress, Action<bool> p_Callback)
        {
            if (p_Callback != null)
            {
                p_Callback(false);
            }
        }

        public void ReportScore(long p_Score, string p_Board, Action<bool> p_Callback)
        {
            if (p_Callback != null)
            {
                p_Callback(false);
            }
        }

        public void ShowAchievementsUI()
        {
        }

        public void ShowLeaderboardUI()
        {
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : Local
    {
        public GameCenterPlatform() : base("Game Center is not available here: nobody can sign in.")
        {
        }

        public static void ShowDefaultAchievementCompletionBanner(bool p_Value)
        {
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        private static ISocialPlatform m_Active;

        public static ISocialPlatform Active
        {
            get
            {
                if (m_Active == null)
                {
                    m_Active = new Local();
                }
                return m_Active;
            }
            set { m_Active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        // A fresh engine starts with the local platform again.
        internal static void Reset()
        {
            m_Active = null;
        }

        public static void LoadAchievements(Action<IAchievement[]> p_Callback)
        {
            Active.LoadAchievements(p_Callback);
        }

        public static void ReportScore(long p_Score, string p_Board, Action<bool> p_Callback)
        {
            Active.ReportScore(p_Score, p_Board, p_Callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}
