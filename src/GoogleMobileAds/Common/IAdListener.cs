using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for getting notifications from the ad.
    /// </summary>
    interface IAdListener
    {
        /// <summary>
        /// Invoked when an ad finished loading.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Invoked when an ad failed to load.
        /// </summary>
        /// <param name="message">Message.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Invoked when an ad is opened.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Invoked when an ad is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Invoked when an ad is closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Invoked when an ad leaves the application.
        /// </summary>
        void FireAdLeftApplication();
    }
}
