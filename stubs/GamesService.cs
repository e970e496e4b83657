// Stand-in for the games service behind Unity's Social API (UnityEngine.Social), not the real service:
// signing in succeeds, it keeps the best score of each leaderboard and the achievements reported,
// and its two screens print what it holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated;

        /// <summary>
        /// Authenticate here signs in at once and always passes true; in Unity sign-in can fail and
        /// pass false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("games service: signed in");
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        private static readonly SortedDictionary<string, long> best = new SortedDictionary<string, long>();
        private static readonly List<string> achievements = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board));
            Console.WriteLine("games service: score " + score + " reported to leaderboard " + board);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100 && !achievements.Contains(achievementID))
            {
                achievements.Add(achievementID);
            }
            Console.WriteLine("games service: achievement " + achievementID + " at " + progress + "%");
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("games service: leaderboards " + string.Join(", ", best.Select(board => board.Key + " " + board.Value)));
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("games service: achievements " + string.Join(", ", achievements));
        }
    }
}
