// Stand-in for Unity's Social API (UnityEngine.Social): Game Center / game services. No service can be
// reached here: signing in answers "not signed in" (printed as an engine event), and the leaderboard and
// achievement views are not shown.
using System;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = false;
            Engine.Event("Game Center sign-in asked: not signed in");
            callback(false);
        }
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();
        public static void ShowLeaderboardUI() { }
        public static void ShowAchievementsUI() { }
        /// Not signed in: nothing is reported.
        public static void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public static void ReportProgress(string achievement, double progress, Action<bool> callback) { callback?.Invoke(false); }
    }
}
