/*
 * Contract for a Unity Ads mediation client that forwards a GDPR consent flag.
 */
namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
        void SetGDPRConsentMetaData(bool consent);
    }
}
