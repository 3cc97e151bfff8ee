namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This type represents the gender of a client.  Some ad networks require gender segments.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset Gender field reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
