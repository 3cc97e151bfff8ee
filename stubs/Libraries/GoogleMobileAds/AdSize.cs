// Stand-in for the Google Mobile Ads SDK's AdSize and AdPosition (the SDK can't be had here).
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        /// <summary>The standard 320x50 banner.</summary>
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        TopRight
    }
}
