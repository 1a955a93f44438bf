// Stand-in for Google Play Games' PlayGamesPlatform, the sign-in and leaderboard service: it signs
// in at once, keeps the best score of each board and prints the boards it is asked to show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        /// <summary> The host makes a new one for a new run of the app. </summary>
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        /// <summary> The best score sent to each board, by board id. </summary>
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in scores.Keys)
                ShowLeaderboardUI(board);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine($"leaderboard {board}: {(scores.TryGetValue(board, out var score) ? score : "no score")}");
    }
}
