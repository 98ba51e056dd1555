using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GamePlatformService
{
    public void ShowAchievementsUi(Action<bool> callback) { }
    public void ShowLeaderboardUi(string leaderboardId, Action<bool> callback) { }
    public void SetAchievementComplete(string achievementId) { }
    public void ReportLeaderboardScore(string leaderboardId, int score) { }
}
