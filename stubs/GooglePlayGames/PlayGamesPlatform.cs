// Stand-in for Google Play Games (not the real library): a Social platform that keeps scores, progress and increments in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
        public readonly Dictionary<string, int> Increments = new Dictionary<string, int>();

        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public void IncrementAchievement(string achievement, int steps, Action<bool> callback)
        {
            int n;
            Increments.TryGetValue(achievement, out n);
            Increments[achievement] = n + steps;
            Answer(callback);
        }
    }
}
