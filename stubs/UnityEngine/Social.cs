// Stands in for the Unity engine's Social API (the platform's sign-in, achievements, scores): a local user; progress and scores kept for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string userName => authenticated ? "LocalPlayer" : "";
            /// <summary>
            /// Sign-in always succeeds at once, since no platform stands behind it.
            /// </summary>
            public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
        }

        sealed class Achievement : IAchievement, IAchievementDescription
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        static readonly LocalUser user = new LocalUser();
        static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static ILocalUser localUser => user;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!achievements.TryGetValue(achievementID, out var a)) achievements[achievementID] = a = new Achievement { id = achievementID };
            a.percentCompleted = progress;
            callback?.Invoke(true);
        }
        public static void ReportScore(long score, string board, Action<bool> callback) { scores[board] = score; callback?.Invoke(true); }
        public static void LoadAchievements(Action<IAchievement[]> callback) =>
            callback(achievements.Values.Select(a => (IAchievement)new Achievement { id = a.id, percentCompleted = a.percentCompleted }).ToArray());
        /// <summary>
        /// Only achievements reported this run are described, with ids alone, where a platform
        /// lists every defined achievement with its title and text.
        /// </summary>
        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) =>
            callback(achievements.Values.Select(a => (IAchievementDescription)new Achievement { id = a.id }).ToArray());
        /// <summary>
        /// Prints the list to the console instead of opening a platform screen.
        /// </summary>
        public static void ShowAchievementsUI() =>
            Console.WriteLine("Achievements UI: " + string.Join(", ", achievements.Values.Select(a => a.id + " " + a.percentCompleted)));
        public static void ShowLeaderboardUI() =>
            Console.WriteLine("Leaderboard UI: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
    }

    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        // No remote values: the defaults come back.
        public static int GetInt(string key, int defaultValue = 0) => defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => defaultValue;
        public static void ForceUpdate() => Updated?.Invoke();
    }
}
