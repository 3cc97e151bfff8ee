using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom event containing a CustomNativeTemplateAd.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the custom native template ad.
        /// </summary>
        /// <value>Custom native template ad.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
