// Stand-in for the Google Mobile Ads AppLovin mediation adapter's Android client (the Android
// plugin can't be had here): it keeps what it is told.
using GoogleMobileAds.Common.Mediation.AppLovin;
using UnityEngine;

namespace GoogleMobileAds.Android.Mediation.AppLovin
{
    public class AppLovinClient : IAppLovinClient
    {
        public static readonly AppLovinClient Instance = new AppLovinClient();

        public bool IsInitialized { get; private set; }
        public bool HasUserConsent { get; private set; }
        public bool IsAgeRestrictedUser { get; private set; }

        private AppLovinClient()
        {
        }

        public void Initialize()
        {
            IsInitialized = true;
            Debug.Log("[Ads] AppLovin initialized");
        }

        public void SetHasUserConsent(bool hasUserConsent)
        {
            HasUserConsent = hasUserConsent;
        }

        public void SetIsAgeRestrictedUser(bool isAgeRestrictedUser)
        {
            IsAgeRestrictedUser = isAgeRestrictedUser;
        }
    }
}
