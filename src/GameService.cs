/*
 * Static helpers over Google Play Games and Unity's Social API for sign-in, leaderboards,
 * achievements, player info and cloud saves. Awake configures Play Games with saved games enabled,
 * activates it, and only then has the linked GameServiceUI try a silent login.
 */
using UnityEngine;
using Firebase.Analytics;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;

public class GameService : MonoBehaviour {
    public GameServiceUI gameServiceUI;

    private void Awake() {
        Init();
    }

    private void Init() {
        Debug.Log("GPGS Init");
        PlayGamesClientConfiguration pgc = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames()
        .Build();
        // InitializeInstance has to come before Activate, which makes Play Games the platform
        // behind the Social calls below.
        PlayGamesPlatform.InitializeInstance(pgc);
        PlayGamesPlatform.Activate();
        gameServiceUI.SilentLogin();
    }

    public static void SignIn(Action<bool> _signIn) {
        Social.localUser.Authenticate((bool success) => {
            _signIn(success);
        });
    }

    public static void SilentLogin(Action<bool> _callback) {
        // Passing true makes this a silent attempt that shows no sign-in UI.
        PlayGamesPlatform.Instance.Authenticate((bool success) => {
            _callback(success);
        }, true);
    }

    public static void SignOut() {
        PlayGamesPlatform.Instance.SignOut();
    }

    public static bool GetSign {
        get {
            return Social.localUser.authenticated;
        }
    }

    public static void ShowLeaderBoard() {
        Social.ShowLeaderboardUI();
    }

    public static void LeaderboardPutScore(string _boardID, int _score) {
        // The report result is ignored, as are the results of the achievement and friend calls
        // below.
        Social.ReportScore(_score, _boardID, (bool success) => {
        });
    }

    public static void ShowAchievement() {
        Social.ShowAchievementsUI();
    }

    public void AchievementUnlock(string _id) {
        // Reporting 100 percent progress unlocks the achievement outright.
        Social.ReportProgress(_id, 100.0f, (bool success) => {
        });
    }

    public void AchievementIncrement(string _id, int _stepsToIncrement = 10) {
        // Adds 10 steps per call unless another count is passed.
        PlayGamesPlatform.Instance.IncrementAchievement(_id, _stepsToIncrement, (bool success) => {
        });
    }

    public static void FriendListShow() {
        Social.localUser.LoadFriends((bool success) => {
        });
    }

    public static string GetID() {
        // Returns "Guest" when the platform has no id; GetName does the same for the user name.
        if (Social.localUser.id != null)
            return Social.localUser.id;
        else
            return "Guest";
    }

    public static string GetName() {
        if (Social.localUser.userName != null)
            return Social.localUser.userName;
        else
            return "Guest";
    }

    public static Texture2D GetImage() {
        return Social.localUser.image;
    }

    public static void CloudUIShow() {
        GPGSCloud.CloudUIShow();
    }

    public static void CloudSave(Action<GPGSCloud.CallbackState> _callback) {
        // Save and load go through one GPGSCloud entry point, told apart by the DataState passed.
        GPGSCloud.DataSaveLoad(GPGSCloud.DataState.Save, _callback);
    }

    public static void CloudLoad(Action<GPGSCloud.CallbackState> _callback) {
        GPGSCloud.DataSaveLoad(GPGSCloud.DataState.Load, _callback);
    }


}
