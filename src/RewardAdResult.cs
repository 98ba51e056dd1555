/*
 * Keeps a rewarded ad's outcome and turns it into a translated message for the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class RewardAdResult
{
    public RewardAdResult(bool isSuccess, bool isSkipped)
    {
        IsSuccess = isSuccess;
        IsSkipped = isSkipped;
    }

    public bool IsSuccess { get; private set; }
    public bool IsSkipped { get; private set; }

    public string GetAdResultMessage(int rewardAmount)
    {
        // Success is checked first, so (true, true) still gives the reward line; an amount of 5
        // yields "5" followed by the translated unit.
        if (IsSuccess)
        {
            return string.Format("{0}" + STM.I.Trans("별"), rewardAmount);
        }
        if (IsSkipped)
        {
            return STM.I.Trans("광고를 끝까지 보셔야 보상을 받을 수 있습니다.");
        }
        return STM.I.Trans("지금은 볼 수 있는 광고가 없습니다.");
    }
}
