using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents the IGoogleMobileAds client interface that is used to create,
    /// destroy, and use Google mobile ads. This class expects a native IGoogleMobileAds
    /// interface to proxy requests to. The native interface is an Obj-C class adhering
    /// to IGoogleMobileAds's defined interface (i.e. all selectors need to be
    /// supported on the interface).
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates an InterstitialAd.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Load an AdRequest onto an already created InterstitialAd.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Check if the InterstitialAd is ready to be shown.
        /// </summary>
        /// <returns>True if the InterstitialAd is loaded; false otherwise</returns>
        bool IsLoaded();

        /// <summary>
        /// Show the InterstitialAd on top of the current view.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the InterstitialAd.
        /// </summary>
        void DestroyInterstitial();
    }
}
