/*
 * Abstract contract for rewarded ad networks. It mirrors the interstitial base, except that
 * loading takes no callback and Show reports through a RewardAdResult callback.
 */
using System;
using System.Collections;

public abstract class BaseRewardAd
{
    public bool IsInitialized { get; protected set; }

    public abstract void Init();

    public abstract bool IsAvailable();

    public abstract bool IsReady();

    public abstract bool IsPlaying();
    public abstract void Load();
    public abstract IEnumerator ProcessLoad();
    public abstract void Show(Action<RewardAdResult> rewardedAction, string place = "");
    public abstract IEnumerator ProcessShow(Action<RewardAdResult> rewardedAction, string place = "");
}
