// Stand-in for the Google Mobile Ads AppLovin mediation adapter's AppLovin API (the adapter can't be
// had here): it hands on to the client that AppLovinClientFactory gives.
using GoogleMobileAds.Mediation;

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public class AppLovin
    {
        public static void Initialize()
        {
            AppLovinClientFactory.AppLovinInstance().Initialize();
        }
    }
}
