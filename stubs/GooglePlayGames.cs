// Stand-in for the Google Play Games sign-in service: the player is not signed in, so progress is
// never reported.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
    }
}
