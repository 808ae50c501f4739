// Stand-in for the Google Play Games plugin v10 client settings (GooglePlayGames.BasicApi.PlayGamesClientConfiguration).
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
