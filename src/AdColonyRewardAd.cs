/*
 * Reward-ad counterpart of the AdColony interstitial adapter: availability checks and playback go
 * to the shared wrapper using the reward zone, and the rewarded callback gets whatever
 * RewardAdResult the wrapper produces.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdColonyRewardAd : BaseRewardAd
{
    private bool _isShowing;

    public override void Init()
    {
        if (IsInitialized)
        {
            return;
        }
        IsInitialized = true;
        G.Ads.AdColonyAd.Init();
    }

    public override bool IsAvailable()
    {
        return G.Ads.AdColonyAd.IsAvailiable(G.Ads.AdColonyAd.RewardZoneId);
    }

    public override bool IsReady()
    {
        return G.Ads.AdColonyAd.IsReady(G.Ads.AdColonyAd.RewardZoneId);
    }

    public override bool IsPlaying()
    {
        return _isShowing;
    }

    /// <summary>
    /// Nothing is preloaded here because the wrapper requests the reward zone ad inside its play
    /// coroutine.
    /// </summary>
    public override void Load()
    {
    }

    public override IEnumerator ProcessLoad()
    {
        yield break;
    }

    public override void Show(Action<RewardAdResult> rewardedAction, string place = "")
    {
        G.Ads.StartCoroutine(ProcessShow(rewardedAction, place));
    }

    public override IEnumerator ProcessShow(Action<RewardAdResult> rewardedAction, string place = "")
    {
        // Set before the wrapped coroutine and cleared after it, so IsPlaying covers the whole
        // request-and-play span.
        _isShowing = true;
        yield return G.Ads.StartCoroutine(G.Ads.AdColonyAd.ProcessPlayRewardAd(place, rewardedAction));
        _isShowing = false;
    }
}
