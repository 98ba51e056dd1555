using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class RewardAdResult
{
    public RewardAdResult(bool isSuccess, bool isSkipped) { }
    public bool IsSuccess;
    public string GetAdResultMessage(int rewardAmount) => null;
}
