using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Owns at most one bottom banner at a time; Show builds a fresh one and Uninit destroys it, so the
/// owner must call Uninit to release the native view.
/// </summary>
public class AdsManager
{
    private BannerView bannerView;

    public AdsManager()
    {
    }

    public void Init()
    {
    }

    /// <summary>
    /// Safe before any Show, since the banner stays null until the first request.
    /// </summary>
    public void Uninit()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    public void Show()
    {
        RequestBanner();
    }

    /// <summary>
    /// Only hides; the banner object and its handlers stay alive until the next Show or Uninit.
    /// </summary>
    public void Hide()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    /// <summary>
    /// Each call throws away the previous banner, so repeated Show calls never stack banners but
    /// always issue a new ad load.
    /// </summary>
    private void RequestBanner()
    {
        Debug.Log("[KaizinRumble] AdsManager.RequestBanner");

        string adUnitId = ClientViewConst._data.AdMobAndroidAdUnitId;
        Debug.Log("[KaizinRumble] adUnitId : " + adUnitId);

        // Without this Destroy the old native view would keep its handlers and remain on screen
        // under the new one.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }

        // Create a smart banner at the bottom of the screen.
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.AdLoaded += this.HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.AdOpened += this.HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.AdClosing += this.HandleAdClosing;
        // Called when the ad click caused the user to leave the application.
        bannerView.AdClosed += this.HandleAdClosed;
        // Called when the user returns from the app after an ad click.
        bannerView.AdLeftApplication += this.HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }

    /// <summary>
    /// An empty builder means no targeting or test-device options are attached to the request.
    /// </summary>
    private AdRequest createAdRequest()
    {
        Debug.Log("[KaizinRumble] AdsManager.createAdRequest");

        // Create a generic request to load into the banner.
        return new AdRequest.Builder().Build();
    }

    /** ------------------------------------------------------------
     *  イベント処理
       ------------------------------------------------------------ */
    // Called when an ad request has successfully loaded.
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log ("[KaizinRumble] HandleAdLoaded event received.");
    }
    // Called when an ad request failed to load.
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("[KaizinRumble] HandleFailedToReceiveAd event received with message: " + args.Message);
    }
    // Called when an ad is clicked.
    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        Debug.Log("[KaizinRumble] HandleAdOpened event received");
    }
    // Called when the user returned from the app after an ad click.
    void HandleAdClosing(object sender, System.EventArgs args)
    {
        Debug.Log ("[KaizinRumble] HandleAdClosing event received");
    }
    // Called when the ad click caused the user to leave the application.
    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        Debug.Log("[KaizinRumble] HandleAdClosed event received");
    }
    // Called when the user returns from the app after an ad click.
    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        Debug.Log("[KaizinRumble] HandleAdLeftApplication event received");
    }
}
