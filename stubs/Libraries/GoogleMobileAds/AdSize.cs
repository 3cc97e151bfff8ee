// Stand-in for the Google Mobile Ads SDK's AdSize and AdPosition (the SDK can't be had here).
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        /// <summary>The standard 320x50 banner.</summary>
        public static readonly AdSize Banner = new AdSize(320, 50);

        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
