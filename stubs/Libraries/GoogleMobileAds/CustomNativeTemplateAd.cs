// Stand-in for the Google Mobile Ads SDK's CustomNativeTemplateAd (the SDK can't be had here).
// The game only names it, as the type of CustomNativeEventArgs.nativeAd; no native ad is loaded.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
