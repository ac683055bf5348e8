using UnityEngine;
using System;

using UnityEngine.Advertisements;

using CYNOVIA.Common.Utils;

public class UnityAdsManager : DontDestroySingleton<UnityAdsManager>
{
    // Indicate if testing mode is activated from the editor
    [SerializeField]
    bool m_TestMode = false;
    public const string m_AndroidAdId = "ANDROID_UNITY_ADS_GAME_ID";
    public const string m_IosAdId = "IOS_UNITY_ADS_GAME_ID";

    protected override void _Awake ()
    {
    }
    // Initialize the Ads listeners and service
    public bool InitializeAction()
    {
        // If the ads are supported on the current platform
        if (Advertisement.isSupported) 
        {
            // If the ads are not already initialized
            if (!Advertisement.isInitialized) 
            {
                // If we're running on an Android device
                if (Application.platform == RuntimePlatform.Android)
                {
                    // Initialization only starts for Android and iOS. Other platforms fall through
                    // to false.
                    Advertisement.Initialize(m_AndroidAdId, m_TestMode);
                }
                    // Check if the OS is iOS
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Advertisement.Initialize(m_IosAdId, m_TestMode);
                }
            }
            else
            {
                // Returns true only once initialized. The call that starts initialization returns
                // false, so callers must ask again later.
                return true;
            }
        }
        return false;
    }

    public bool IsAdsViewReady()
    {
        // This placement name must match the one passed to Advertisement.Show.
        return Advertisement.IsReady("rewardedVideo");
    }

    //리워드 가져온다.
    public void ShowRewardedAd(Action<ShowResult> p_HandleShowResult)
    {
		ShowOptions options = new ShowOptions();
        // When no ad is ready, nothing is shown and the callback is never invoked.
        if (IsAdsViewReady())
        {
            options.resultCallback = p_HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;

            case ShowResult.Skipped:

                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:

                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

}
