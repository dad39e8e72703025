// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api.Reward): moved here unchanged from src/.
namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Reward event arguments. Provides information about the kind of reward
    /// being given to the user.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public double Amount { get; set; }
    }
}
