/*
 * Loads and shows AdMob ads: a medium-rectangle banner, an interstitial and a rewarded video, with
 * a second, smart-size banner slot handled the same way. Start runs Init, which creates each ad
 * hidden or unshown and starts its first load with one shared AdRequest. Each load failure is
 * retried by a coroutine that waits in real time and then rebuilds or reloads that ad. Callers
 * hand callbacks to ShowInterstitial and ShowReward, and the ads' close events invoke them before
 * loading the next ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdManager : Singleton<AdManager> {
    private const string And_Banner = "YOUR_BANNER_AD_UNIT_ID";
    private const string And_Interstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private const string And_Reward1 = "YOUR_REWARDED_AD_UNIT_ID";

    private AdRequest adRequest;
    /// <summary>
    /// RewardBasedVideoAd.Instance is one shared object, so the handlers that InitReward attaches
    /// stay on it; Init attaches them once.
    /// </summary>
    private RewardBasedVideoAd rewardInstance = RewardBasedVideoAd.Instance;

    private BannerView bandBanner;
    private BannerView rectBanner;
    private InterstitialAd interstitial;

    /// <summary>
    /// Stored by ShowInterstitial and consumed by the interstitial's close handler.
    /// </summary>
    private Action interstitialCloseAction;
    private Action<bool> rewardAction;

    /// <summary>
    /// Only the OnAdRewarded event sets this to true, and each ShowReward resets it, so a video
    /// closed before the reward is earned leaves it false.
    /// </summary>
    private bool rewawrdSuccess;
    private int failCount;

    /// <summary>
    /// Blocks a nested ShowReward call; every branch of ShowReward clears it again before
    /// returning.
    /// </summary>
    private bool isRewardRun = false;

    private void Start() {
        Init();
    }
    private void Init() {
        // Any exception from these steps is swallowed so Start completes, but the steps after the
        // throwing one are skipped.
        try {
            InitRectBanner(And_Banner);
            InitInterstitial(And_Interstitial);
            InitReward();

            RewardLoadStart(And_Reward1);
        }
        catch {
        }
    }

    /// <summary>
    /// Builds the request once and returns the same cached instance for every later banner,
    /// interstitial and reward load.
    /// </summary>
    private AdRequest CreateAdRequest() {
        if (adRequest != null)
            return adRequest;

        return adRequest = new AdRequest.Builder().Build();
    }

    /// <summary>
    /// Each retry calls this again, so the old view is destroyed and a fresh one gets its own
    /// handlers, rather than handlers piling up on one object.
    /// </summary>
    private void InitBandBanner(string _adCodeId, AdPosition _adPosition = AdPosition.Top) {
        if (bandBanner != null) {
            bandBanner.Destroy();
        }

        bandBanner = new BannerView(_adCodeId, AdSize.SmartBanner, _adPosition);
        bandBanner.Hide();

        bandBanner.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(
            (sender, args) => {
                Debug.Log("Game/BandBanner_fail : " + args.Message);
                StartCoroutine(IEBandBanner(_adCodeId, _adPosition));
            }
        );

        bandBanner.LoadAd(CreateAdRequest());
    }

    /// <summary>
    /// Waits 3 s of real time, unaffected by Time.timeScale; if the rebuilt banner fails again,
    /// another retry is scheduled, so attempts repeat every 3 s until a load succeeds.
    /// </summary>
    private IEnumerator IEBandBanner(string _adCodeId, AdPosition _adPosition) {
        yield return new WaitForSecondsRealtime(3f);
        InitBandBanner(_adCodeId, _adPosition);
    }

    private void InitRectBanner(string _adCodeId, AdPosition _adPosition = AdPosition.Top) {
        if (rectBanner != null) {
            rectBanner.Destroy();
        }

        rectBanner = new BannerView(_adCodeId, AdSize.MediumRectangle, _adPosition);
        rectBanner.Hide();

        rectBanner.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(
            (sender, args) => {
                Debug.Log("Game/RectBanner_fail : " + args.Message);
                StartCoroutine(IERectBanner(_adCodeId, _adPosition));
            }
        );

        rectBanner.LoadAd(CreateAdRequest());
    }

    private IEnumerator IERectBanner(string _adCodeId, AdPosition _adPosition) {
        yield return new WaitForSecondsRealtime(3f);
        InitRectBanner(_adCodeId, _adPosition);
    }

    public void InitInterstitial(string _adCodeId) {
        if (interstitial != null) {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(_adCodeId);

        interstitial.OnAdOpening += new EventHandler<EventArgs>(
            (sender, args) => {
            }
        );

        interstitial.OnAdClosed += new EventHandler<EventArgs>(
            (sender, args) => {
                // The close action runs once; a later ShowInterstitial with a null action runs none.
                if (interstitialCloseAction != null)
                    interstitialCloseAction();
                interstitialCloseAction = null;
                // Reloading right after the close prepares the next ShowInterstitial; it reuses
                // the same object rather than rebuilding it.
                interstitial.LoadAd(CreateAdRequest());
            }
        );

        interstitial.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(
            (sender, args) => {
                Debug.Log("Game/interstitial_fail : " + args.Message);
                StartCoroutine(IEInterstitial(_adCodeId));
            }
        );

        interstitial.LoadAd(CreateAdRequest());
    }

    private IEnumerator IEInterstitial(string _adCodeId) {
        yield return new WaitForSecondsRealtime(3f);
        InitInterstitial(_adCodeId);
    }

    private void InitReward() {
        rewardInstance.OnAdRewarded += new EventHandler<Reward>((sender, args) => {
            rewawrdSuccess = true;
        });

        rewardInstance.OnAdStarted += new EventHandler<EventArgs>((sender, args) => {
        });

        rewardInstance.OnAdClosed += new EventHandler<EventArgs>((sender, args) => {
            // rewardAction(true) runs only if OnAdRewarded fired before the close; a video closed
            // early calls no callback at all here.
            if (rewardAction != null && rewawrdSuccess)
                rewardAction(true); //보상완료
            RewardLoadStart(And_Reward1);
        });

        rewardInstance.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(
            (sender, args) => {
                Debug.Log("Game/reward_fail : " + args.Message);
                StartCoroutine(IEReLoadReward());
                failCount++;
            }
        );
    }

    private IEnumerator IEReLoadReward() {
        // Reward retries wait 5 s, longer than the 3 s used for the other ads.
        yield return new WaitForSecondsRealtime(5f);
        RewardLoadStart(And_Reward1);
        print("RewardLoad Fail Count : " + failCount);
    }

    private void RewardLoadStart(string _rewardId) {
        // MobileAds.Initialize is called with the reward unit id before each reward load,
        // including every retry.
        MobileAds.Initialize(_rewardId);
        rewardInstance.LoadAd(CreateAdRequest(), _rewardId);
    }

    /// <summary>
    /// The banner toggles act only on Android and only once the view exists; otherwise they do
    /// nothing.
    /// </summary>
    public void ShowBandBanner() { //배너 띄우기
        if (Application.platform == RuntimePlatform.Android && bandBanner != null) {
            bandBanner.Show();
        }
    }

    public void HideBandBanner() { //배너 숨기기
        if (Application.platform == RuntimePlatform.Android && bandBanner != null) {
            bandBanner.Hide();
        }
    }

    public void ShowRectBanner() { //배너 띄우기
        if (Application.platform == RuntimePlatform.Android && rectBanner != null) {
            rectBanner.Show();
        }
    }

    public void HideRectBanner() { //배너 숨기기
        if (Application.platform == RuntimePlatform.Android && rectBanner != null) {
            rectBanner.Hide();
        }
    }

    public void ShowInterstitial(Action _action) {
        // When the interstitial is not loaded or the platform is not Android, nothing is shown and
        // _action is not stored.
        if (Application.platform == RuntimePlatform.Android && interstitial.IsLoaded()) {
            if (_action != null)
                interstitialCloseAction = _action;
            interstitial.Show();
        }
    }

    //실제 진행여부를 판단하기 위한 함수
    public void ShowReward(Action<bool> _rewardAction) {
        if (isRewardRun)
            return;
        isRewardRun = true;
        rewawrdSuccess = false;

        rewardAction = _rewardAction;
        // In the Windows editor the callback gets true at once with no ad, so reward flows can run
        // there; other non-Android platforms get false.
        if (Application.platform == RuntimePlatform.Android) {
            if (rewardInstance.IsLoaded()) {
                // Show only starts the video; the outcome arrives later through OnAdClosed, so
                // isRewardRun is already cleared while the user is still watching.
                rewardInstance.Show();
                isRewardRun = false;
            }
            else {
                rewardAction(false); //광고 보여줄게 없음
                isRewardRun = false;
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor) {
            rewardAction(true);
            isRewardRun = false;
        }
        else {
            rewardAction(false);
            isRewardRun = false;
        }
    }
}
