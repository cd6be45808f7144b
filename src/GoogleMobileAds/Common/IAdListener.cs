namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Ad callback interface for AdMobPlugin.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called just before presenting the user a full screen view, such as
        /// when they click on an ad.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called just before dismissing a full screen view.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called just after dismissing a full screen view.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called just before the application will background or terminate
        /// because the user clicked on an ad that will launch another
        /// application (such as the App Store).
        /// </summary>
        void FireAdLeftApplication();
    }
}
