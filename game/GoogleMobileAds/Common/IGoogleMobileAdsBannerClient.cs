namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;

    /// <summary>
    /// Interface for a Banner Ad client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient {
        /// <summary>
        /// Creates a banner view with a given ad unit id, ad size and position.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);


        /// <summary>
        /// Creates a new request to load an ad.
        /// </summary>
        void LoadAd(AdRequest request);


        /// <summary>
        /// Shows the BannerView on the screen.
        /// </summary>
        void ShowBannerView();


        /// <summary>
        /// Hides the BannerView from the screen.
        /// </summary>
        void HideBannerView();


        /// <summary>
        /// Destroys the BannerAd.
        /// </summary>
        void DestroyBannerView();
    }
}  // namespace GoogleMobileAds.Common
