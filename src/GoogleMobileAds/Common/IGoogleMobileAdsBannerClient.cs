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
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a BannerView, responsible for displaying banner advertising.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Load an AdRequest onto an already created BannerView.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the BannerView on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the BannerView from view, but does not remove it from the view
        /// hierarchy.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the BannerView.
        /// </summary>
        void DestroyBannerView();
    }
}
