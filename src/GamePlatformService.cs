/*
 * Passes achievement and leaderboard calls to PlayGamesPlatform.Instance. The two UI methods call
 * their callback with true right after the show request, without waiting for any outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using LitJson;
using UnityEngine;

public class GamePlatformService
{
    public void ShowAchievementsUi(Action<bool> callback)
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
        if (callback != null)
        {
            callback(true);
        }
    }

    public void ShowLeaderboardUi(string leaderboardId, Action<bool> callback)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
        if (callback != null)
        {
            callback(true);
        }
    }

    public void SetAchievementComplete(string achievementId)
    {
        PlayGamesPlatform.Instance.UnlockAchievement(achievementId);
    }

    public void ReportLeaderboardScore(string leaderboardId, int score)
    {
        // ReportScore takes the score first and the board id second, the reverse of this method's
        // order.
        PlayGamesPlatform.Instance.ReportScore(score, leaderboardId);
    }
}
