/*
 * Forwards rewarded-ad initialization and readiness checks to G.Ads.VungleAd, which also handles
 * loading, so Load and ProcessLoad are empty. Show starts ProcessShow on G.Ads, which keeps
 * _isShowing true while the play coroutine runs so that IsPlaying reports it.
 */
using System;
using System.Collections;
using UnityEngine;

public class VungleRewardAd : BaseRewardAd
{
    private bool _isShowing;

    public override void Init()
    {
        if (IsInitialized)
        {
            return;
        }
        // The flag is set before VungleAd.Init, so repeat calls skip it.
        IsInitialized = true;
        G.Ads.VungleAd.Init();
    }

    public override bool IsAvailable()
    {
        return G.Ads.VungleAd.IsReady();
    }

    public override bool IsReady()
    {
        return G.Ads.VungleAd.IsReady();
    }

    public override bool IsPlaying()
    {
        return _isShowing;
    }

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
        _isShowing = true;
        yield return G.Ads.StartCoroutine(G.Ads.VungleAd.ProcessPlayRewardAd(place, rewardedAction));
        _isShowing = false;
    }
}
