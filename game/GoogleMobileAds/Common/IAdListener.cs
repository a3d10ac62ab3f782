namespace GoogleMobileAds.Common {
    /// <summary>
    /// This interface is implemented by users of the Google mobile ads Unity plugin. These methods
    /// are automatically called to indicate to the user what ad lifecycle event has occurred. This
    /// interface is implemented by the various ad format presenters to provide callbacks.
    /// </summary>
    internal interface IAdListener {
        /// <summary>
        /// This method is called when an ad is successfully loaded.
        /// </summary>
        void FireAdLoaded();


        /// <summary>
        /// This method indicates an ad request was unsuccessful.
        /// </summary>
        void FireAdFailedToLoad(string message);


        /// <summary>
        /// Called when an ad opens an overlay that covers the screen.
        /// </summary>
        void FireAdOpened();


        /// <summary>
        /// Called when an ad is requested to close.
        /// </summary>
        void FireAdClosing();


        /// <summary>
        /// Called when an ad closes an overlay that covered the screen.
        /// </summary>
        void FireAdClosed();


        /// <summary>
        /// Called when an ad has triggered an application exit like opening the app store.
        /// </summary>
        void FireAdLeftApplication();
    }
}  // namespace GoogleMobileAds.Common
