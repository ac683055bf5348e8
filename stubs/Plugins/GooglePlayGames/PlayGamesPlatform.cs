// Plain stand-in for Google Play Games (GooglePlayGames): there is no Play Games service here. PlayGamesPlatform is a social
// platform on which nobody is signed in: sign-in answers false, achievements and scores are not recorded (their callbacks answer false).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class Achievement
    {
        public string Id { get; set; }
        public bool IsUnlocked { get; set; }
        public int TotalSteps { get; set; }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : Local
    {
        private PlayGamesPlatform() : base("Google Play Games is not available here: nobody can sign in.")
        {
        }

        // Makes Play Games the active social platform (Social.Active) and returns it.
        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform v_Platform = new PlayGamesPlatform();
            Social.Active = v_Platform;
            return v_Platform;
        }

        public void SignOut()
        {
        }

        // No achievement is known while nobody is signed in.
        public Achievement GetAchievement(string p_Id)
        {
            return null;
        }

        public void IncrementAchievement(string p_Id, int p_Steps, Action<bool> p_Callback)
        {
            if (p_Callback != null)
            {
                p_Callback(false);
            }
        }
    }
}
