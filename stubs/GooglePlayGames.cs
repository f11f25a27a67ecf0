// Stand-in for the Play Games plug-in: initialising and activating the platform do nothing here;
// signing in goes through Social, which has no account on this machine.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { }
        public static void Activate() { }
    }
}
