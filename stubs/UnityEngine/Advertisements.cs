// Plain stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad service here. Ads are supported, ready once
// initialized, and every ad shown reports that it was watched to its end (ShowResult.Finished).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string p_GameId, bool p_TestMode)
        {
            isInitialized = true;
        }

        // A fresh engine starts uninitialized again.
        internal static void Reset()
        {
            isInitialized = false;
        }

        public static bool IsReady(string p_PlacementId)
        {
            return isInitialized;
        }

        public static void Show(string p_PlacementId, ShowOptions p_Options)
        {
            Debug.Log("Advertisement.Show: " + p_PlacementId);
            if (p_Options != null && p_Options.resultCallback != null)
            {
                p_Options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
