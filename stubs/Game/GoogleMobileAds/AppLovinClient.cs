// Stand-in for the Google Mobile Ads AppLovin mediation adapter's Android client (the Android
// plugin can't be had here): it says it is initialized and ignores the consent settings.
using GoogleMobileAds.Common.Mediation.AppLovin;
using UnityEngine;

namespace GoogleMobileAds.Android.Mediation.AppLovin
{
    public class AppLovinClient : IAppLovinClient
    {
        public static readonly AppLovinClient Instance = new AppLovinClient();

        private AppLovinClient()
        {
        }

        public void Initialize()
        {
            Debug.Log("[Ads] AppLovin initialized");
        }

        public void SetHasUserConsent(bool hasUserConsent)
        {
        }

        public void SetIsAgeRestrictedUser(bool isAgeRestrictedUser)
        {
        }
    }
}
