using GoogleMobileAds.Android.Mediation.UnityAds;
using GoogleMobileAds.Common.Mediation.UnityAds;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// `Factory` class for retrieving the platform specific `IUnityAdsClient`.
    /// </summary>
    public class UnityAdsClientFactory
    {
        public static IUnityAdsClient UnityAdsInstance()
        {
#if UNITY_ANDROID
            return UnityAdsClient.Instance;
#else
            // default to android for unsupported platform in this plugin
            return UnityAdsClient.Instance;
#endif
        }
    }
}
