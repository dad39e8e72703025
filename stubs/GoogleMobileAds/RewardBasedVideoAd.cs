// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api.RewardBasedVideoAd): one shared rewarded video that loads at once; showing plays it to the end at once and uses it up.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        private bool loaded;

        private RewardBasedVideoAd()
        {
        }

        // Succeeds unless a test set MobileAds.FailNextLoad.
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = !MobileAds.TakeLoadFailure();
            if (!loaded && OnAdFailedToLoad != null)
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = MobileAds.FailMessage });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // The video is watched to the end, so the reward comes before the close; a new LoadAd is needed
        // before the next Show.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            // No reward item is set up for the ad unit here, so Type and Amount stay empty.
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
