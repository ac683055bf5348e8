// Plain stand-in for Google Mobile Ads' rewarded video: there is no ad service here; the video loads at once and, when shown,
// reports it was watched to its end: OnAdRewarded, then OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd m_Instance = new RewardBasedVideoAd();

        private bool m_Loaded;

        // A load never fails here, so no handler is kept.
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad
        {
            add { }
            remove { }
        }

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return m_Instance; }
        }

        public void LoadAd(AdRequest p_Request, string p_AdUnitId)
        {
            m_Loaded = true;
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            Debug.Log("RewardBasedVideoAd.Show");
            m_Loaded = false;
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward());
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
