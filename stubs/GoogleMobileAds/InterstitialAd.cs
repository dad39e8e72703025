// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api.InterstitialAd): loads at once; showing opens and closes it at once and uses it up.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        // Succeeds unless a test set MobileAds.FailNextLoad.
        public void LoadAd(AdRequest request)
        {
            loaded = !MobileAds.TakeLoadFailure();
            if (!loaded && OnAdFailedToLoad != null)
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = MobileAds.FailMessage });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // One ad is shown once; a new LoadAd is needed before the next Show.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
