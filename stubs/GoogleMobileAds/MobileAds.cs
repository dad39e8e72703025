// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api.MobileAds, AdRequest): no ad network here, so every load is answered at once.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        // Test switch: the next LoadAd of any ad fails (raising OnAdFailedToLoad), then it clears itself.
        public static bool FailNextLoad;

        // Nothing to set up here.
        public static void Initialize(string appId)
        {
        }

        // Uses up FailNextLoad: true when this load is the one that must fail.
        internal static bool TakeLoadFailure()
        {
            bool fail = FailNextLoad;
            FailNextLoad = false;
            return fail;
        }

        internal const string FailMessage = "Load failed: MobileAds.FailNextLoad was set";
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
}
