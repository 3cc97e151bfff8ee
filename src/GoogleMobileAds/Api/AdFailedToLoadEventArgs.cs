using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad Failed to Load event args containing an error message.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message associated with the Ad Failed to Load event.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
