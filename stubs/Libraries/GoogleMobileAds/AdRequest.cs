// Stand-in for the Google Mobile Ads SDK's AdRequest and its Builder (the SDK can't be had here).
namespace GoogleMobileAds.Api
{
    /// <summary>A request for an ad; the game's requests carry no targeting.</summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
