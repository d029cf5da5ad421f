// Stand-in for the engine's Social API (not the real engine): routes to the active platform; the default one keeps reports in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievement, double progress, Action<bool> callback) { Active.ReportProgress(achievement, progress, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { void Authenticate(Action<bool> callback); }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievement, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }

    // No account on this machine: sign-in and every report answer false; reports are still kept by id.
    public class Local : ISocialPlatform, ILocalUser
    {
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
        public int LeaderboardUIShown, AchievementsUIShown;
        public ILocalUser localUser { get { return this; } }
        /// <summary>
        /// Sign-in always answers false in this stub and no user is ever signed in, unlike Unity's
        /// Local platform, which marks its local user authenticated and answers true.
        /// </summary>
        public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
        public void ReportScore(long score, string board, Action<bool> callback) { Scores[board] = score; Answer(callback); }
        public void ReportProgress(string achievement, double progress, Action<bool> callback) { Progress[achievement] = progress; Answer(callback); }
        public void ShowLeaderboardUI() { LeaderboardUIShown++; Debug.Log("[play games] leaderboards screen shown (placeholder)"); }
        public void ShowAchievementsUI() { AchievementsUIShown++; Debug.Log("[play games] achievements screen shown (placeholder)"); }
        protected static void Answer(Action<bool> callback) { if (callback != null) callback(false); }
    }
}
