/*
 * Loads and shows Google Mobile Ads banner, interstitial and rewarded video ads from one
 * persistent singleton. On awake it requests all three ads, and the banner stays hidden until
 * BannerActive shows it. InterstitialShow and RewardShow pass wait_event a check on IsLoaded and a
 * call to Show. Each close or load failure starts a fresh request, so a new ad is loading before
 * the next show. Close callbacks go through generate_coroutine_frame, and the reward action runs
 * only if OnAdRewarded fired before the video closed.
 */
using UnityEngine;
using System;

using GoogleMobileAds.Api;

using CYNOVIA.Common.Utils;
using ax.util;

public class GoogleAdmobManager : DontDestroySingleton<GoogleAdmobManager>
{
    public const string m_Android_BannerId = "ANDROID_BANNER_AD_UNIT_ID";
    public const string m_Android_InterstitialId = "ANDROID_INTERSTITIAL_AD_UNIT_ID";
    public const string m_Android_RewardId = "ANDROID_REWARD_AD_UNIT_ID";

    public const string m_Ios_BannerId = "IOS_BANNER_AD_UNIT_ID";
    public const string m_Ios_InterstitialId = "IOS_INTERSTITIAL_AD_UNIT_ID";
    public const string m_Ios_RewardId = "IOS_REWARD_AD_UNIT_ID";

    private InterstitialAd m_InterstitialAd;
    private AdRequest m_Request;
    private BannerView m_bannerView;

    private RewardBasedVideoAd m_RewardBasedVideoAd;
    /// <summary>
    /// Tells RequestInterstitial that m_InterstitialAd holds an ad to destroy before a new one
    /// replaces it.
    /// </summary>
    private bool is_close_interstitial = false;

    public bool is_BannerShow = false;
    bool rewardBasedEventHandlersSet = false;
    /// <summary>
    /// Set by OnRewardAdRewarded and cleared by RewardShow and OnRewardAdLoadFailed.
    /// OnRewardAdClosed reads it to choose between the reward action and the cancel path.
    /// </summary>
    private bool m_IsGetReward = false;
    /// <summary>
    /// Kept after it runs, so every later rewarded close calls it again until SetRewardAction
    /// replaces it.
    /// </summary>
    private Action m_RewardAction = null;

    private Action m_InterstitialAction = null;

    protected override void _Awake()
    {
        // All three ads start loading here, so the first show only waits for loading that is
        // already under way.
        RequestBanner();
        RequestReward();
        RequestInterstitial();
        is_close_interstitial = false;
    }

    public void RequestBanner()
    {
        var bannerId = m_Android_BannerId;
        AdSize adSize = new AdSize(GallgUtility.m_OrisinalScreenWidth, (int)((float)GallgUtility.m_OrisinalScreenHeight / 1280.0F * 96.0F));

        // The banner is a smart banner anchored to the bottom of the screen.
        m_bannerView = new BannerView(bannerId, AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);

        // Create an empty ad request.

        AdRequest request = createAdRequest();
        // Load the banner with the request.
        m_bannerView.LoadAd(request);
        // Loaded hidden, so nothing appears until BannerActive(true) is called.
        m_bannerView.Hide();
    }

    public void BannerActive(bool p_Active)
    {
        // Records the requested state even though the banner may still be loading.
        is_BannerShow = p_Active;
        if (p_Active)
        {
            m_bannerView.Show();
        }
        else
        {
            m_bannerView.Hide();
        }
    }

    public void RequestInterstitial()
    {
        var interstitialId = m_Android_InterstitialId;

        if (is_close_interstitial)
        {
            m_InterstitialAd.Destroy();
        }

        // Initialize an InterstitialAd.
        m_InterstitialAd = new InterstitialAd(interstitialId);

        // Each call builds a new InterstitialAd, so the handlers are attached to every new
        // instance rather than once.
        m_InterstitialAd.OnAdClosed += new System.EventHandler<System.EventArgs>(OnInterstitialAdClosed);
        m_InterstitialAd.OnAdFailedToLoad += OnInterstitialAdLoadFailed;

        // Create an empty ad request.
        m_Request = createAdRequest();
        // Load the interstitial with the request.
        m_InterstitialAd.LoadAd(m_Request);
        is_close_interstitial = true;
    }

    public void SetInterstitialAction(Action p_AdCloseAction = null)
    {
        // A null argument keeps the previous action, and the stored action stays in place for
        // every later interstitial close.
        if (p_AdCloseAction != null)
        {
            m_InterstitialAction = p_AdCloseAction;
        }
    }

    public void InterstitialShow()
    {
        // Hands wait_event a readiness check on IsLoaded and a delegate that shows the ad.
        AXDontDestroyObject<CoroutineHelper>.instance.wait_event
            ( 
                () =>
                {
                    if (m_InterstitialAd.IsLoaded())
                    {
                        return true;
                    }
                    return false;
                },
                () =>
                {
                    m_InterstitialAd.Show();
                }
            );        
    }

    public void RequestReward()
    {
        var advertisementUnitID = m_Android_RewardId;

        // Get singleton reward based video ad reference.
        this.m_RewardBasedVideoAd = RewardBasedVideoAd.Instance;

        // Request a reward based video ad.
        m_RewardBasedVideoAd.LoadAd(createAdRequest(), advertisementUnitID);

        // Unlike the interstitial, the reward object is a shared instance, so repeat calls here
        // only reload it.
        if (!rewardBasedEventHandlersSet)
        {
            // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
            m_RewardBasedVideoAd.OnAdRewarded += OnRewardAdRewarded;
            m_RewardBasedVideoAd.OnAdClosed += OnRewardAdClosed;
            m_RewardBasedVideoAd.OnAdFailedToLoad += OnRewardAdLoadFailed;
            rewardBasedEventHandlersSet = true;
        }
    }

    public void SetRewardAction(Action p_AdCloseAction)
    {
        m_RewardAction = p_AdCloseAction;
    }

    AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public void RewardShow()
    {
        // Cleared before each show so a reward from an earlier view cannot trigger this view's
        // action.
        m_IsGetReward = false;
        AXDontDestroyObject<CoroutineHelper>.instance.wait_event
            (
                () =>
                {
                    if (m_RewardBasedVideoAd.IsLoaded())
                    {
                        return true;
                    }
                    return false;
                },

                () =>
                {
                    m_RewardBasedVideoAd.Show();
                }
            );
    }

    #region 보상비디오
    protected void OnRewardAdLoaded(object sender, System.EventArgs args)
    {
    }

    protected void OnRewardAdLoadFailed(object sender, AdFailedToLoadEventArgs args)
    {
        // Starts another load right away, which means one failure leads straight to a new request.
        RequestReward();
        m_IsGetReward = false;
    }

    protected void OnRewardAdStarted(object sender, System.EventArgs args)
    {
        Debug.Log("AdStarted");
    }

    protected void OnRewardAdClosed(object sender, System.EventArgs args)
    {
        // Requests the next video before dispatching, so a reload is under way whichever path
        // follows.
        RequestReward();
        if (m_IsGetReward)
        {
            if (m_RewardAction != null)
            {
                AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_frame(m_RewardAction);
            }
        }
        else
        {
            //----- 취소했음 -----
            AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_frame(() =>
                {
                    // When the video closes without a reward, the ad button collider on the
                    // in-game over UI is turned back on.
                    CYNOVIA.Common.Utils.NormalSingleton<UiIngameController>.instance.m_UIIngameOver.ButtonADCollider.enabled = true;
                }
            );
        }
    }

    /// <summary>
    /// This fires before OnRewardAdClosed, which reads the flag to pick its branch.
    /// </summary>
    protected void OnRewardAdRewarded(object sender, Reward args)
    {
        //패스했음
        m_IsGetReward = true;
    }
    #endregion

    #region 전면배너

    protected void OnInterstitialAdLoaded(object sender, System.EventArgs args)
    {
    }

    protected void OnInterstitialAdLoadFailed(object sender, AdFailedToLoadEventArgs args)
    {
        // Retries by building a whole new interstitial with fresh handlers.
        RequestInterstitial();
    }

    protected void OnInterstitialAdStarted(object sender, System.EventArgs args)
    {
    }

    protected void OnInterstitialAdClosed(object sender, System.EventArgs args)
    {
        // The next interstitial is requested before the stored close action is queued.
        RequestInterstitial();

        if (m_InterstitialAction != null)
        {
            AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_frame(m_InterstitialAction);
        }
    }

    protected void OnInterstitialAdRewarded(object sender, Reward args)
    {
    }
    #endregion
}
