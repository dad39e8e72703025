// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api.BannerView, AdSize, AdPosition): a banner that loads at once and is never drawn.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
        public static readonly AdSize MediumRectangle = new AdSize();
    }

    public enum AdPosition
    {
        Top,
    }

    public class BannerView
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        // Fails only when a test set MobileAds.FailNextLoad.
        public void LoadAd(AdRequest request)
        {
            if (MobileAds.TakeLoadFailure() && OnAdFailedToLoad != null)
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = MobileAds.FailMessage });
        }

        // No screen here: showing, hiding and destroying draw nothing.
        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
        }
    }
}
