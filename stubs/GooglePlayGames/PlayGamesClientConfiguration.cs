// Stand-in for Google Play Games' client setup (GooglePlayGames.BasicApi.PlayGamesClientConfiguration, DataSource): which features the local client turns on.
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadNetworkOnly,
    }

    public class PlayGamesClientConfiguration
    {
        internal bool savedGames;

        public class Builder
        {
            private bool enableSavedGames;

            public Builder EnableSavedGames()
            {
                enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { savedGames = enableSavedGames };
            }
        }
    }
}
