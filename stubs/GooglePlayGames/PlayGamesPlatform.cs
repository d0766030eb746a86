// Stand-in for the leaderboard plug-in (GooglePlayGames.PlayGamesPlatform). No games service is here:
// it signs nobody in (sign-in answers false) and reports no score (a report answers false).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;

        /// <summary>Makes this platform Social.Active.</summary>
        public static void Activate() { Social.Active = new PlayGamesPlatform(); }

        public ILocalUser localUser { get { return this; } }
        public void Authenticate(Action<bool> callback) { callback(false); }
        public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }

        public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("ShowLeaderboardUI: " + leaderboardId); }
    }
}
