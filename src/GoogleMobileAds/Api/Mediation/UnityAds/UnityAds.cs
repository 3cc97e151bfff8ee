/*
 * Forwards a GDPR consent flag to a Unity Ads mediation client, which a factory creates once, when
 * the static field is initialized on first use of the class.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public class UnityAds
    {

        private static GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient GetUnityAdsClient()
        {
            return GoogleMobileAds.Mediation.UnityAdsClientFactory.UnityAdsInstance();
        }

        public static void SetGDPRConsentMetaData(bool consent)
        {
            client.SetGDPRConsentMetaData(consent);
        }

public static readonly GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient client = GetUnityAdsClient();
    }
}
