namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;

    /// <summary>
    /// Interface for an Interstitial Ad client.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient {
        /// <summary>
        /// Creates an interstitial ad with a given ad unit id.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);


        /// <summary>
        /// Creates a new request to load an ad.
        /// </summary>
        void LoadAd(AdRequest request);


        /// <summary>
        /// Returns true if the ad has loaded.
        /// </summary>
        bool IsLoaded();


        /// <summary>
        /// Shows an InterstitialAd on the screen.
        /// </summary>
        void ShowInterstitial();


        /// <summary>
        /// Destroys the InterstitialAd.
        /// </summary>
        void DestroyInterstitial();
    }
}  // namespace GoogleMobileAds.Common
