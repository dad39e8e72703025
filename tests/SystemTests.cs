/*
 * End-to-end checks of the game's services and data layer: the window stack and back key,
 * encrypted save files, the cloud sign-in panel, ads, the store, analytics, notices and dialogs,
 * the loading spinner, XML text lookup and JSON round trips. Each test loads a scene through
 * Play.Scene and drives it with typed taps from Play.Tap or with direct calls on the singletons.
 * The mock services are configured through static switches such as MobileAds.FailNextLoad and
 * UnityPurchasing.ReportNextPurchase. Notices records the fading alert's texts while time
 * advances, so expected messages can be compared as an ordered list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class SystemTests
{
    /// <summary>
    /// Every text the fading notice shows over the next seconds, in order.
    /// </summary>
    static List<string> Notices(float _seconds = 3f)
    {
        List<string> seen = new List<string>();
        // Runs one engine frame per step until the requested span is covered, sampling the alert
        // text before each frame.
        for (double t = 0; t < _seconds; t += EngineLoop.step)
        {
            string text = Host.Text("alertText");
            // Null samples and any text equal to the previous entry are skipped, so a notice that
            // stays visible for many frames is recorded only once.
            if (text != null && (seen.Count == 0 || seen[seen.Count - 1] != text))
            {
                seen.Add(text);
            }
            EngineLoop.Frame();
        }
        return seen;
    }

    static void ClearCloud()
    {
        // Deleting the SavedGames folder under the persistent data path empties the cloud slot
        // that the cloud tests read from.
        string folder = Path.Combine(Application.persistentDataPath, "SavedGames");
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    static string SavePath(string _type)
    {
        // Each data type is saved in a file named after the type with a .dat extension, e.g.
        // SystemData.dat.
        return Path.Combine(Application.persistentDataPath, _type + ".dat");
    }

    [Fact]
    public void BackKeyClosesTheTopWindowButNotDuringADraw()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._SceneButtonClick 0");
        Assert.NotNull(Play.Find<Gacha>());
        Play.Tap("back");
        Assert.Null(Play.Find<Gacha>());

        Play.System.DinoCoin = 3;
        Play.Tap("Scene01._SceneButtonClick 0");
        // With coins available the draw starts; a back press 0.5 s later is ignored while the draw
        // is still running.
        Play.Tap("Gacha._GachaButton", 0);
        Play.Tap("back", 0.5f);
        Assert.NotNull(Play.Find<Gacha>());
        // Once five more seconds have passed the draw has finished, and back closes the window
        // again.
        EngineLoop.Run(5);
        Play.Tap("back");
        Assert.Null(Play.Find<Gacha>());
    }

    [Fact]
    public void ProgressSurvivesARestartInEncryptedFiles()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._Cheat_DinoCoin");
        Play.Tap("Scene01._Cheat_Unlock");
        // Quitting writes the data to disk, and the checks that follow read the files directly.
        EngineLoop.Quit();

        // The field names are absent from the raw file text, which shows the contents are not
        // stored as plain JSON.
        Assert.DoesNotContain("dinoCoin", File.ReadAllText(SavePath("SystemData")));
        Assert.DoesNotContain("unlock", File.ReadAllText(SavePath("DinoData")));
        SystemData system = null;
        DinoData dino = null;
        new DataIO().LoadData(ref system);
        new DataIO().LoadData(ref dino);
        Assert.Equal(100, system.DinoCoin);
        Assert.True(dino.data[66].unlock.dino && dino.data[66].unlock.skin[3]);
    }

    [Fact]
    public void SignInPanelUploadsFirstLoadsLaterAndSavesOnSignOutAndSceneLoad()
    {
        Play.Scene(GameConst.SCENE01);
        Assert.False(GameService.GetSign);
        Assert.Equal("NextLevel (6 / 20)", Host.Text("expText"));
        ClearCloud();
        Play.System.DinoCoin = 7;
        GameData.singleton.DinoData.data[4].unlock.dino = true;

        // The first sign-in uploads the local progress (7 coins) to the cloud.
        Play.Tap("GameServiceUI._SingAndLoad", 0);
        Assert.Equal(new[] { "Signed in." }, Notices());
        Assert.Equal(PlayGamesPlatform.LocalAccountName, Host.Text("nameText"));

        Play.Tap("GameServiceUI._SingAndLoad", 0.1f);
        Assert.Equal("Save your progress and sign out?", Host.Text("content"));
        // Confirming the dialog saves to the cloud, signs out and resets local data, which brings
        // the coins back to 0.
        Play.Tap("click Yes", 0);
        Assert.Equal(new[] { "Progress saved." }, Notices());
        Assert.False(GameService.GetSign);
        Assert.Equal(0, Play.System.DinoCoin);

        // The next sign-in loads the cloud copy, which restores 7 coins and the unlocked dino, and
        // the level text changes from 6 / 20 to 8 / 20.
        Play.Tap("GameServiceUI._SingAndLoad", 0);
        Assert.Equal(new[] { "Signed in." }, Notices());
        Assert.Equal(7, Play.System.DinoCoin);
        Assert.Equal("NextLevel (8 / 20)", Host.Text("expText"));

        // Signed in before, so the next scene signs in silently and saves to the cloud.
        SceneManager.LoadScene(GameConst.SCENE01);
        Assert.Equal(new[] { "Progress saved." }, Notices());
        Assert.True(GameService.GetSign);
    }

    [Fact]
    public void AdsShowAndReloadAfterAFailedLoad()
    {
        Play.Scene(GameConst.SCENE01);
        int closed = 0;
        // Only the next load fails. The ad loaded at scene start is shown and closed, which runs
        // the callback once; the reload after it fails, so the call with a null callback shows
        // nothing.
        MobileAds.FailNextLoad = true;
        AdManager.singleton.ShowInterstitial(() => closed++);
        AdManager.singleton.ShowInterstitial(null);
        Assert.Equal(1, closed);
        // After 3.1 s a later load attempt has succeeded, so the third call shows an ad and runs
        // its callback.
        EngineLoop.Run(3.1f);
        AdManager.singleton.ShowInterstitial(() => closed++);
        Assert.Equal(2, closed);
    }

    [Fact]
    public void StoreRegistersFourProductsAndAlertsOnInitFailure()
    {
        Play.Scene(GameConst.SCENE01);
        foreach (string id in new[] { "coin_30", "coin_65", "coin_140", "coin_220" })
        {
            Assert.True(IAPManager.singleton.GetProduct(id).availableToPurchase);
        }
        // Calling the failure handler by hand shows its notice, which contains a newline followed
        // by the reason.
        IAPManager.singleton.OnInitializeFailed(InitializationFailureReason.AppNotKnown);
        Assert.Equal(new[] { "init \n: AppNotKnown" }, Notices());
    }

    [Fact]
    public void AnalyticsLogsFourEventsAtLaunch()
    {
        Play.Scene(GameConst.SCENE00);
        string[] logged = new string[0];
        // Polls every 20 ms for at most about two seconds until four events have been logged;
        // reads happen under a lock on the event list so events can still be added while it is
        // copied.
        for (int i = 0; i < 100 && logged.Length < 4; i++)
        {
            Thread.Sleep(20);
            lock (FirebaseAnalytics.LoggedEvents)
            {
                logged = FirebaseAnalytics.LoggedEvents.ToArray();
            }
        }
        Assert.Equal(new[] { "add_payment_info", "app_open", "login", "ecommerce_purchase" }, logged);
    }

    [Fact]
    public void NoticesQueueOneAtATimeAndTheDialogAsksOnce()
    {
        Play.Scene(GameConst.SCENE01);
        Alert.instance.Execute("first");
        // A second notice sent while the first is showing waits in a queue, and the two appear one
        // after another within four seconds.
        Alert.instance.Execute("second");
        Assert.Equal(new[] { "first", "second" }, Notices(4));
        Assert.Null(Host.Text("alertText"));

        int yes = 0, no = 0;
        AlertWindow.instance.Execute("Sure?", () => yes++, () => no++);
        // A second dialog request while one is open is dropped, so "Other?" never appears after
        // Yes closes "Sure?".
        AlertWindow.instance.Execute("Other?", () => yes++, () => no++);
        Assert.Equal("Sure?", Host.Text("content"));
        Play.Tap("click Yes", 0.1f);
        Assert.Null(Host.Text("content"));
        AlertWindow.instance.Execute("Again?", () => yes++, () => no++);
        Play.Tap("click No", 0.1f);
        Assert.Equal((1, 1), (yes, no));
        Assert.Null(Host.Text("content"));
    }

    [Fact]
    public void SpinnerTurnsAndConnectionCheckAnswersOnce()
    {
        Play.Scene(GameConst.SCENE01);
        LoadingAnimation spinner = LoadingAnimation.instance;
        spinner.Play();
        float start = spinner.loadingImage.eulerAngles.z;
        for (int i = 0; i < 10; i++)
        {
            EngineLoop.Frame();
        }
        // Ten frames turn the image by 20 degrees, which is 2 degrees per frame; the comparison
        // uses two decimal places.
        Assert.Equal(start + 20, spinner.loadingImage.eulerAngles.z, 2);
        spinner.Stop();
        Assert.False(spinner.gameObject.activeSelf);

        List<bool> answers = new List<bool>();
        Host.Obj("Network", GameObject.Find("Canvas").transform).AddComponent<NetworkLoadingManager>().NetworkLoading(answers.Add);
        Assert.True(spinner.gameObject.activeSelf);
        // Past the 5 s timeout: the answered check stopped it.
        EngineLoop.Run(7);
        // The callback runs exactly once, with the host's actual network availability.
        Assert.Equal(new[] { NetworkInterface.GetIsNetworkAvailable() }, answers);
        Assert.False(spinner.gameObject.activeSelf);
    }

    [Fact]
    public void SystemDataKeepsCoinsAndRewardTimeEncrypted()
    {
        Play.Scene(GameConst.SCENE01);
        Assert.Equal(0, Play.System.DinoCoin);
        Assert.Equal(DateTime.MinValue, Play.System.RewardTime);

        Play.System.DinoCoin = 1234;
        DateTime time = new DateTime(2024, 5, 6, 7, 8, 9);
        Play.System.RewardTime = time;
        // The coin count does not appear as plain text in the serialized JSON, yet reading the
        // property returns 1234.
        Assert.DoesNotContain("1234", JsonUtility.ToJson(Play.System));
        Assert.Equal((1234, time), (Play.System.DinoCoin, Play.System.RewardTime));
        // Reset brings both values back to their defaults: 0 coins and DateTime.MinValue.
        Play.System.Reset();
        Assert.Equal((0, DateTime.MinValue), (Play.System.DinoCoin, Play.System.RewardTime));
    }

    [Fact]
    public void DataIOResetsACorruptOrEmptyFile()
    {
        Play.Scene(GameConst.SCENE00);
        // Both a non-save text and an empty file make LoadData fall back to defaults, replacing
        // the preset playerIndex of 5 with 0.
        foreach (byte[] content in new[] { Encoding.UTF8.GetBytes("not a save file"), new byte[0] })
        {
            File.WriteAllBytes(SavePath("SystemData"), content);
            SystemData data = new SystemData { playerIndex = 5 };
            new DataIO().LoadData(ref data);
            Assert.Equal((0, 0), (data.playerIndex, data.DinoCoin));
        }
        // The empty file was seeded with defaults that load again.
        SystemData again = new SystemData { playerIndex = 5 };
        new DataIO().LoadData(ref again);
        Assert.Equal(0, again.playerIndex);
        // Loading the empty file wrote defaults into it, so it is no longer empty.
        Assert.NotEqual(0, new FileInfo(SavePath("SystemData")).Length);
    }

    [Fact]
    public void DinoDataDictionaryRoundTripsThroughJson()
    {
        Play.Scene(GameConst.SCENE00);
        DinoData dino = new DinoData();
        // Removing a key checks that the dictionary's key set, and not only its values, survives
        // serialization.
        dino.data.Remove(66);
        dino.data[4].unlock.dino = true;
        dino.data[4].unlock.motion[2][6] = true;
        dino.data[4].currentSkin = 2;

        DinoData copy = JsonUtility.FromJson<DinoData>(JsonUtility.ToJson(dino));
        Assert.Equal(dino.data.Keys, copy.data.Keys);
        Assert.True(copy.data[4].unlock.dino && copy.data[4].unlock.motion[2][6]);
        Assert.Equal(2, copy.data[4].currentSkin);
        Assert.False(copy.data[5].unlock.dino || copy.data[4].unlock.motion[2][5]);
    }

    static void AllKnown<T>() where T : struct, Enum
    {
        // Skips the first enum value, which for UIElement is None and maps to an empty string,
        // then requires a non-empty text for every other key.
        foreach (T element in Enum.GetValues(typeof(T)).Cast<T>().Skip(1))
        {
            Assert.NotEqual(string.Empty, Xml.GetXmlString(element));
        }
    }

    [Fact]
    public void XmlFindsEveryKeyInBothLanguagesAndNoneIsEmpty()
    {
        Play.Scene(GameConst.SCENE00);
        Assert.Equal(string.Empty, Xml.GetXmlString(Xml.UIElement.None));
        Assert.Equal(string.Empty, Xml.GetXmlString(ref Xml.DinoName, "Dino999"));
        Assert.Equal("Gacha", Xml.GetXmlString(Xml.UIElement.Gacha));
        string english = Xml.GetXmlString(ref Xml.DinoName, "Dino1");
        foreach (SystemLanguage language in new[] { SystemLanguage.Korean, SystemLanguage.English })
        {
            LanguageUtil.Language = language;
            AllKnown<Xml.SystemElement>();
            AllKnown<Xml.ResourceElement>();
            AllKnown<Xml.UIElement>();
            AllKnown<Xml.BattleElement>();
            AllKnown<Xml.DinoNameElement>();
            AllKnown<Xml.DinoStoryElement>();
            AllKnown<Xml.DinoSkinName1Element>();
            AllKnown<Xml.DinoSkinName2Element>();
            AllKnown<Xml.DinoSkinName3Element>();
            // The Dino1 name equals the English text only while English is selected, so the Korean
            // table gives a different string.
            Assert.Equal(language == SystemLanguage.English, english == Xml.GetXmlString(ref Xml.DinoName, "Dino1"));
        }
        LanguageUtil.Language = SystemLanguage.Korean;
        Assert.Equal("뽑기", Xml.GetXmlString(Xml.UIElement.Gacha));
    }

    [Fact]
    public void WindowStackClosesTheTopOnlyWhenAllowedAndForgetsUnloadedWindows()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._SceneButtonClick 0");
        Play.Tap("Scene01._SceneButtonClick 2");
        Play.Tap("back");
        Assert.Null(Play.Find<Shop>());
        Assert.NotNull(Play.Find<Gacha>());
        // Disabling the function makes back presses do nothing, and the Gacha window stays open.
        UIObejctDeepManager.SetFunction(false);
        Play.Tap("back");
        Assert.NotNull(Play.Find<Gacha>());

        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._SceneButtonClick 1");
        Play.Tap("back");
        Assert.Null(Play.Find<Management>());
        // The private static window list is read through reflection to confirm it holds no entries
        // once the window has closed.
        object windows = typeof(UIObejctDeepManager).GetField("windows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Empty((List<GameObject>)windows);
    }

    [Fact]
    public void CloudSavesAndLoadsAndReportsEmptySlotAndSignedOut()
    {
        Play.Scene(GameConst.SCENE01);
        List<GPGSCloud.CallbackState> states = new List<GPGSCloud.CallbackState>();
        // Saving before sign-in reports NotSign, and that is the first recorded state.
        GameService.CloudSave(states.Add);
        GameService.CloudUIShow();
        GameService.SignIn(success => { });
        ClearCloud();
        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        Console.SetError(log);
        // With the cloud cleared, the save-game UI closes at once, and its result goes to standard
        // error, which is briefly redirected to capture it.
        GameService.CloudUIShow();
        Console.SetError(error);
        Assert.Contains("OnSavedGameSelected : UserClosedUI", log.ToString());
        // Loading from the empty slot reports FileEmpty.
        GameService.CloudLoad(states.Add);

        Play.System.DinoCoin = 42;
        GameData.singleton.DinoData.data[66].unlock.skin[2] = true;
        GameService.CloudSave(states.Add);
        Play.System.DinoCoin = 0;
        GameData.singleton.DinoData = new DinoData();
        // After local data is wiped, loading brings back the saved 42 coins and the skin unlock.
        GameService.CloudLoad(states.Add);

        Assert.Equal(new[] { GPGSCloud.CallbackState.NotSign, GPGSCloud.CallbackState.FileEmpty,
            GPGSCloud.CallbackState.SaveSuccess, GPGSCloud.CallbackState.LoadSuccess }, states);
        Assert.Equal(42, Play.System.DinoCoin);
        Assert.True(GameData.singleton.DinoData.data[66].unlock.skin[2]);
    }

    [Fact]
    public void StoreRefusesUnpaidAndUnverifiedPurchases()
    {
        Play.Scene(GameConst.SCENE01);
        Play.System.DinoCoin = 10;
        Play.Tap("Scene01._SceneButtonClick 2", 0.5f);
        // An unpaid purchase shows the failure notice.
        Play.Tap("Shop._Consumable1", 0);
        Assert.Equal(new[] { "Purchase failed." }, Notices());

        UnityPurchasing.ReportNextPurchase = true;
        // The next purchase is reported with a receipt, but it still fails because it is not
        // verified, and the coins stay at 10.
        Play.Tap("Shop._Consumable1", 0);
        Assert.NotNull(IAPManager.singleton.GetProduct("coin_30").receipt);
        Assert.Equal(new[] { "Purchase failed." }, Notices());
        Assert.Equal(10, Play.System.DinoCoin);
    }

    [Fact]
    public void RewardedAdPaysOnCloseAndReloadsFiveSecondsAfterAFailure()
    {
        Play.Scene(GameConst.SCENE01);
        List<bool> rewards = new List<bool>();
        MobileAds.FailNextLoad = true;
        // The ad loaded at scene start pays true when it closes; the reload that follows fails, so
        // the second call answers false at once.
        AdManager.singleton.ShowReward(rewards.Add);
        AdManager.singleton.ShowReward(rewards.Add);
        EngineLoop.Run(4.5f);
        AdManager.singleton.ShowReward(rewards.Add);
        // At 4.5 s the retry has not happened yet and the call answers false; 0.6 s later the
        // five-second retry has loaded an ad, which pays true.
        EngineLoop.Run(0.6f);
        AdManager.singleton.ShowReward(rewards.Add);
        Assert.Equal(new[] { true, false, false, true }, rewards);
    }
}
