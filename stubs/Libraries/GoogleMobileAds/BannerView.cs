// Stand-in for the Google Mobile Ads SDK's BannerView (the SDK can't be had here): a request loads
// a blank banner at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] banner loaded " + adUnitId);
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Debug.Log("[Ads] banner destroyed " + adUnitId);
        }
    }
}
