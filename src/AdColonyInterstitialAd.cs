/*
 * Adapts the shared AdColony wrapper in G.Ads.AdColonyAd to the interstitial ad contract, checking
 * and playing only its interstitial zone. Loading does no work and just runs the callback, because
 * the wrapper requests an ad inside each play. Show runs ProcessShow on the G.Ads coroutine host.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdColonyInterstitialAd : BaseInterstitialAd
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
        return G.Ads.AdColonyAd.IsAvailiable(G.Ads.AdColonyAd.InterstitialZoneId);
    }

    public override bool IsReady()
    {
        return G.Ads.AdColonyAd.IsReady(G.Ads.AdColonyAd.InterstitialZoneId);
    }

    public override bool IsPlaying()
    {
        return _isShowing;
    }

    public override void Load(Action completeAction = null)
    {
        if (completeAction != null)
        {
            completeAction();
        }
    }

    public override IEnumerator ProcessLoad(Action completeAction = null)
    {
        if (completeAction != null)
        {
            completeAction();
        }
        yield break;
    }

    public override void Show(string place = "", Action<bool> completeAction = null)
    {
        G.Ads.StartCoroutine(ProcessShow(place, completeAction));
    }

    public override IEnumerator ProcessShow(string place = "", Action<bool> completeAction = null)
    {
        // _isShowing brackets the wrapper's play coroutine, so IsPlaying stays true from the ad
        // request until the ad closes or the request fails.
        _isShowing = true;
        yield return G.Ads.StartCoroutine(G.Ads.AdColonyAd.ProcessPlayInterstitialAd(place, completeAction));
        _isShowing = false;
    }
}
