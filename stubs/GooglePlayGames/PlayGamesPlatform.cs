// Stand-in for the Google Play Games plugin v10 (GooglePlayGames.PlayGamesPlatform): activating it leaves the engine's Social service in place.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            return instance ??= new PlayGamesPlatform();
        }
    }
}
