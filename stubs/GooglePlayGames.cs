// Stand-in for the Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi) and the
// sign-in, leaderboard and achievement service that the engine's Social API reaches through it.
// Once Play Games is activated the local player signs in successfully; scores and achievements
// reported while signed in are kept for the run, each new one printed once, and the leaderboard
// and achievements pages print what is kept.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;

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
        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        /// <summary>Makes Play Games the platform behind Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.playGames = true;
            return new PlayGamesPlatform();
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        internal static bool playGames;
        public static readonly LocalUser localUser = new LocalUser();
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static readonly SortedSet<string> achievements = new SortedSet<string>();

        internal static void Reset()
        {
            playGames = false;
            localUser.authenticated = false;
            scores.Clear();
            achievements.Clear();
        }

        public class LocalUser
        {
            public bool authenticated { get; internal set; }

            public void Authenticate(Action<bool> callback)
            {
                if (playGames && !authenticated)
                {
                    authenticated = true;
                    Console.WriteLine("Play Games: signed in");
                }
                callback(authenticated);
            }
        }

        /// <summary>Keeps the player's best score on each leaderboard.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!scores.TryGetValue(board, out var best) || score > best))
            {
                scores[board] = score;
                Console.WriteLine("Play Games: score " + score + " on " + board);
            }
            callback(localUser.authenticated);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            if (localUser.authenticated && progress >= 100 && achievements.Add(achievement))
                Console.WriteLine("Play Games: achievement " + achievement + " unlocked");
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI() =>
            Console.WriteLine("Play Games leaderboards: " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores.Select(s => s.Key + " " + s.Value))));

        public static void ShowAchievementsUI() =>
            Console.WriteLine("Play Games achievements: " + (achievements.Count == 0 ? "none unlocked" : string.Join(", ", achievements)));
    }
}
