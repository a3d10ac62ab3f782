// Stands in for the Google Mobile Ads plugin's BannerView, AdSize, AdRequest and AdFailedToLoadEventArgs (no ads, no network).
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Never loads an ad, so no event is ever raised; Hide and Destroy may be called at any time.
    /// </summary>
    public class BannerView
    {
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }
}
