// Stand-in for the Google Mobile Ads SDK's InterstitialAd (the SDK can't be had here): a request
// loads a blank ad at once, and showing it closes it at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;

        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>A loaded ad is shown once; it must be loaded again before the next show.</summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Debug.Log("[Ads] interstitial shown " + adUnitId);
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
