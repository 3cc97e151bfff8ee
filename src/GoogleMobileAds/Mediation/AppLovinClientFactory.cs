using GoogleMobileAds.Android.Mediation.AppLovin;
using GoogleMobileAds.Common.Mediation.AppLovin;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// `Factory` class for retrieving the platform specific `IAppLovinClient`.
    /// </summary>
    public class AppLovinClientFactory
    {
        public static IAppLovinClient AppLovinInstance()
        {
#if UNITY_ANDROID
            return AppLovinClient.Instance;
#else
            // default to android for unsupported platform in this plugin
            return AppLovinClient.Instance;
#endif
        }
    }
}
