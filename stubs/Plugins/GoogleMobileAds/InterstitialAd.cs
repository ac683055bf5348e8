// Plain stand-in for Google Mobile Ads' interstitial ad: there is no ad service here; the ad loads at once and,
// when shown, reports itself closed (watched) through OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool m_Loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        // A load never fails here, so no handler is kept.
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad
        {
            add { }
            remove { }
        }

        public InterstitialAd(string p_AdUnitId)
        {
        }

        public void LoadAd(AdRequest p_Request)
        {
            m_Loaded = true;
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            Debug.Log("InterstitialAd.Show");
            m_Loaded = false;
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            m_Loaded = false;
        }
    }
}
