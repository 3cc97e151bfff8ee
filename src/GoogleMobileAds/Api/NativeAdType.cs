namespace GoogleMobileAds.Api
{
    /// <summary>
    /// With only one member, CustomTemplate is also the default value 0.
    /// </summary>
    public enum NativeAdType
    { 
        /// <summary>
        /// Custom native template ad type.
        /// </summary>
        CustomTemplate,
    }
}
