// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): signs in a local account on this machine and keeps saved games in files.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // The name the local account signs in with; hosts and tests may set it.
        public static string LocalAccountName = Environment.UserName;

        private static PlayGamesPlatform instance;

        private readonly PlayGamesClientConfiguration configuration;
        private readonly PlayGamesLocalUser user;
        private readonly LocalSavedGameClient savedGameClient;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
            user = new PlayGamesLocalUser(this);
            savedGameClient = new LocalSavedGameClient(this);
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        // Makes this platform Social.Active, so Social.* calls come here.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        // Null unless the configuration enabled saved games.
        public ISavedGameClient SavedGame { get { return configuration.savedGames ? savedGameClient : null; } }

        // The local account is always there, so signing in (silent or not) succeeds at once.
        public void Authenticate(Action<bool> callback, bool silent)
        {
            user.SignIn(LocalAccountName);
            callback(true);
        }

        public void SignOut()
        {
            user.SignOut();
        }

        // No achievements or leaderboards are kept here, so these report false and show nothing.
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            callback(false);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(false);
        }

        public void ShowAchievementsUI()
        {
        }

        public void ShowLeaderboardUI()
        {
        }
    }

    // The signed-in local account; its id is its name.
    public class PlayGamesLocalUser : ILocalUser
    {
        private readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public bool authenticated { get; private set; }
        public string userName { get; private set; }
        public string id { get; private set; }
        // No profile picture here.
        public Texture2D image { get { return null; } }

        internal void SignIn(string name)
        {
            authenticated = true;
            userName = name;
            id = name;
        }

        internal void SignOut()
        {
            authenticated = false;
            userName = null;
            id = null;
        }

        public void Authenticate(Action<bool> callback)
        {
            platform.Authenticate(callback, false);
        }

        // The local account has no friends list: it loads empty once signed in.
        public void LoadFriends(Action<bool> callback)
        {
            callback(authenticated);
        }
    }
}
