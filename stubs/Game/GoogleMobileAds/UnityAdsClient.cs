// Stand-in for the Google Mobile Ads Unity Ads mediation adapter's Android client (the Android
// plugin can't be had here): it keeps the consent it is given.
using GoogleMobileAds.Common.Mediation.UnityAds;

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : IUnityAdsClient
    {
        public static readonly UnityAdsClient Instance = new UnityAdsClient();

        public bool GDPRConsent { get; private set; }

        private UnityAdsClient()
        {
        }

        public void SetGDPRConsentMetaData(bool consent)
        {
            GDPRConsent = consent;
        }
    }
}
