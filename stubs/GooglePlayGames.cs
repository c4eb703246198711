// Stand-in for the Google Play Games plug-in. PlayGamesPlatform is the social platform: it signs
// the local player in (a test may make it refuse), records achievements and best scores while
// signed in, refuses when signed out, and its UI calls print what it has recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
        /// <summary>Test switch: sign-in is refused while set.</summary>
        public static bool RefuseSignIn;

        bool signedIn;
        readonly SortedSet<string> achievements = new SortedSet<string>();
        readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            signedIn = !RefuseSignIn;
            callback(signedIn);
        }

        public void SignOut() => signedIn = false;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn && progress >= 100.0) achievements.Add(achievementID);
            callback(signedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn && (!scores.ContainsKey(board) || scores[board] < score)) scores[board] = score;
            callback(signedIn);
        }

        public void ShowAchievementsUI() => Debug.Log("Play Games achievements: " + string.Join(", ", achievements));
        public void ShowLeaderboardUI() => Debug.Log("Play Games leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));

        /// <summary>Host entry: a new device, signed out with nothing recorded.</summary>
        internal static void Reset()
        {
            Instance = new PlayGamesPlatform();
            RefuseSignIn = false;
        }
    }
}
