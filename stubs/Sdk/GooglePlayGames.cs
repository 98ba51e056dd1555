// Stand-in for the device's game service, Google Play Games style (namespace GooglePlayGames); it also answers
// for Game Center on iOS. Sign-in succeeds on a later frame as one local test user; achievements and leaderboard
// scores are recorded in public lists and printed; "show UI" is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        private bool m_IsAuthenticated;
        public readonly List<string> Achievements = new List<string>();
        public readonly List<string> Scores = new List<string>();

        public void Authenticate(Action<bool> answer)
        {
            Host.Later(() =>
            {
                m_IsAuthenticated = true;
                Console.WriteLine("[game service] signed in as local-test-user");
                answer(true);
            });
        }

        public bool IsAuthenticated() { return m_IsAuthenticated; }

        // for tests: start again signed out
        public void SignOut() { m_IsAuthenticated = false; }

        public string GetUserId() { return m_IsAuthenticated ? "local-test-user" : string.Empty; }

        public void UnlockAchievement(string achievementId)
        {
            if (!m_IsAuthenticated) return;
            Achievements.Add(achievementId);
            Console.WriteLine("[game service] achievement " + achievementId);
        }

        public void ReportScore(long score, string leaderboardId)
        {
            if (!m_IsAuthenticated) return;
            Scores.Add(leaderboardId + ":" + score);
            Console.WriteLine("[game service] score " + score + " on " + leaderboardId);
        }

        public void ShowAchievementsUI() { Console.WriteLine("[game service] achievements UI shown"); }

        public void ShowLeaderboardUI(string leaderboardId) { Console.WriteLine("[game service] leaderboard UI shown: " + leaderboardId); }
    }
}

namespace GooglePlayGames.BasicApi { internal class NamespaceOfTheUsing { } }
