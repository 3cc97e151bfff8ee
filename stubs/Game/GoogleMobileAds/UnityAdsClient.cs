// Stand-in for the Google Mobile Ads Unity Ads mediation adapter's Android client (the Android
// plugin can't be had here): it ignores the consent it is given.
using GoogleMobileAds.Common.Mediation.UnityAds;

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : IUnityAdsClient
    {
        public static readonly UnityAdsClient Instance = new UnityAdsClient();

        private UnityAdsClient()
        {
        }

        public void SetGDPRConsentMetaData(bool consent)
        {
        }
    }
}
