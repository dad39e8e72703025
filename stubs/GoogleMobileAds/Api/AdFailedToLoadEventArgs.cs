// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api.AdFailedToLoadEventArgs): moved here unchanged from src/.
namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// AdFailedToLoad event arguments. Includes an error message indicating 
    /// the cause of the failure.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

    }
}
