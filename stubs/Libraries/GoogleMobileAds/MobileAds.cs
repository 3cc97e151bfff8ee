// Stand-in for the Google Mobile Ads SDK's MobileAds (the SDK can't be had here).
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("[Ads] initialized " + appId);
        }
    }
}
