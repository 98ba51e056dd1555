/*
 * Wraps the AdColony SDK for both interstitial and rewarded playback, and both AdColony adapters
 * share it. Init configures one interstitial zone and one reward zone and subscribes to the SDK's
 * static events. Each play coroutine requests an ad and waits until a request callback sets
 * _isRequestAnswered. It then shows the ad and waits for a close or reward handler to fill a local
 * flag before calling the caller's callback. _ad, Place and the two pending actions are single
 * slots, so only one request and one play are tracked at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using AdColony;

public class CustomAdColonyAd
{
    /// <summary>
    /// Set by the reward play coroutine, then run and cleared by the reward-granted handler.
    /// </summary>
    private Action<bool> _finishedAction;
    /// <summary>
    /// Set by the interstitial play coroutine, then run and cleared by the closed handler.
    /// </summary>
    private Action _completeAction;
    private AdColony.InterstitialAd _ad;
    /// <summary>
    /// Reset to false before each request. Either request callback sets it, which releases the
    /// coroutine's wait loop.
    /// </summary>
    private bool _isRequestAnswered;

    public bool IsInitialized { get; private set; }
    public bool IsLoaded { get; private set; }
    public string Place { get; private set; }

    public string InterstitialZoneId { get; private set; }
    public string RewardZoneId { get; private set; }

    public void Init()
    {
        // Does nothing unless the build is AdColony-only. IsInitialized then stays false, so both
        // play coroutines report an unfilled ad at once.
        if (!G.BuildSettings.IsAdColonyOnly)
        {
            return;
        }

        if (this.IsInitialized)
        {
            return;
        }

        AdColony.AppOptions appOptions = new AdColony.AppOptions();
        appOptions.UserId = "foo";
        appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;

        // Only the Android app and zone ids are read.
        var appId = G.AdsSettings.AndroidAdColonyAppId;
        var interstitialZoneId = G.AdsSettings.AndroidAdColonyInterstitialId;
        var rewardZoneId = G.AdsSettings.AndroidAdColonyRewardId;

        this.InterstitialZoneId = interstitialZoneId;
        this.RewardZoneId = rewardZoneId;

        var zoneIds = new string[] { this.InterstitialZoneId, this.RewardZoneId };
        AdColony.Ads.Configure(appId, appOptions, zoneIds);

        // Handlers are subscribed once, because IsInitialized is set only after this and is
        // checked above.
        AdColony.Ads.OnConfigurationCompleted += AdsOnOnConfigurationCompleted;
        AdColony.Ads.OnClicked += AdsOnOnClicked;
        AdColony.Ads.OnClosed += AdsOnOnClosed;
        AdColony.Ads.OnExpiring += AdsOnOnExpiring;
        AdColony.Ads.OnOpened += AdsOnOnOpened;
        AdColony.Ads.OnRequestInterstitial += AdsOnOnRequestInterstitial;
        AdColony.Ads.OnRequestInterstitialFailedWithZone += AdsOnOnRequestInterstitialFailedWithZone;
        AdColony.Ads.OnRewardGranted += AdsOnOnRewardGranted;

        this.IsInitialized = true;
    }

    private void AdsOnOnConfigurationCompleted(System.Collections.Generic.List<Zone> zones)
    {
        Debug.Log("AdColonyAd: AdsOnOnConfigurationCompleted");
        foreach (Zone zone in zones)
        {
            Debug.Log("AdColonyAd: Zone: " + zone.Identifier + ", Type: " + zone.Type + ", Enabled: " + zone.Enabled);
        }
    }

    private void AdsOnOnClicked(AdColony.InterstitialAd interstitialAd)
    {
        G.EventSystem.Trigger(new OnClickAd
        {
            Type = AdsType.AdColonyInterstitial,
            Place = this.Place,
        });
        Debug.Log("AdColonyAd: AdsOnOnClicked, " + interstitialAd.ZoneId);
    }

    private void AdsOnOnClosed(AdColony.InterstitialAd interstitialAd)
    {
        if (this._completeAction != null)
        {
            this._completeAction();
            this._completeAction = null;
        }
        Debug.Log("AdColonyAd: AdsOnOnClosed, " + interstitialAd.ZoneId);
    }

    private void AdsOnOnExpiring(AdColony.InterstitialAd interstitialAd)
    {
        // An expiring ad is requested again for its zone with no options. The request callback
        // that follows also overwrites _ad and _isRequestAnswered.
        AdColony.Ads.RequestInterstitialAd(interstitialAd.ZoneId, null);
        Debug.Log("AdColonyAd: AdsOnOnExpiring, " + interstitialAd.ZoneId);
    }

    private void AdsOnOnOpened(AdColony.InterstitialAd interstitialAd)
    {
        Debug.Log("AdColonyAd: AdsOnOnOpened, " + interstitialAd.ZoneId);
    }

    private void AdsOnOnRequestInterstitial(AdColony.InterstitialAd interstitialAd)
    {
        this._ad = interstitialAd;
        this._isRequestAnswered = true;
        // Any zone other than the interstitial zone is reported as a reward video.
        G.EventSystem.Trigger(new OnShowAd
        {
            Type = interstitialAd.ZoneId == InterstitialZoneId ? AdsType.AdColonyInterstitial : AdsType.AdColonyRewardVideo,
            Place = this.Place,
            IsFilled = true,
        });
        Debug.Log("AdColonyAd: AdsOnOnRequestInterstitial, " + interstitialAd.ZoneId);
    }

    private void AdsOnOnRequestInterstitialFailedWithZone(string zoneId)
    {
        this._ad = null;
        this._isRequestAnswered = true;
        Debug.Log("AdColonyAd: AdsOnOnRequestInterstitialFailedWithZone, " + zoneId);
    }

    private void AdsOnOnRewardGranted(string zoneId, bool isRewared, string rewardName, int rewardAmount)
    {
        if (isRewared)
        {
            G.EventSystem.Trigger(new OnRewardAd
            {
                Type = AdsType.AdColonyRewardVideo,
                Place = this.Place,
            });
        }
        // Example: a granted reward ends the play coroutine with RewardAdResult(true, false). A
        // declined one gives RewardAdResult(false, true) and raises no reward event.
        if (this._finishedAction != null)
        {
            this._finishedAction(isRewared);
            this._finishedAction = null;
        }
        Debug.Log("AdColonyAd: AdsOnOnRewardGranted, " + zoneId + ", " + isRewared);
    }

    public IEnumerator ProcessPlayRewardAd(string place, Action<RewardAdResult> rewardedAction = null)
    {
        // GetZone is called only after initialization, because the || short-circuits.
        if (!this.IsInitialized || !AdColony.Ads.GetZone(this.RewardZoneId).Enabled)
        {
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdColonyRewardVideo,
                Place = place,
                IsFilled = false,
            });
            if (rewardedAction != null)
            {
                rewardedAction(new RewardAdResult(false, false));
            }
            this.Place = string.Empty;
            yield break;
        }
        Debug.Log("AdColony: PlayRewardAd: " + RewardZoneId);
        _isRequestAnswered = false;
        _ad = null;
        // Reward ads turn off the pre- and post-popups, while interstitial requests pass null
        // options.
        AdOptions adOptions = new AdOptions();
        adOptions.ShowPrePopup = false;
        adOptions.ShowPostPopup = false;
        AdColony.Ads.RequestInterstitialAd(this.RewardZoneId, adOptions);
        while (!_isRequestAnswered)
        {
            yield return null;
        }
        if (_ad != null)
        {
            bool? isEnded = null;
            this.Place = place;
            _finishedAction = delegate (bool p)
            {
                isEnded = p;
            };
            AdColony.Ads.ShowAd(_ad);
            while (isEnded == null)
            {
                yield return null;
            }
            if (rewardedAction != null)
            {
                rewardedAction(new RewardAdResult(isEnded.Value, !isEnded.Value));
            }
        }
        else
        {
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdColonyRewardVideo,
                Place = place,
                IsFilled = false,
            });
            if (rewardedAction != null)
            {
                rewardedAction(new RewardAdResult(false, false));
            }
            this.Place = string.Empty;
        }
    }

    public IEnumerator ProcessPlayInterstitialAd(string place, Action<bool> completeAction = null)
    {
        if (!this.IsInitialized || !AdColony.Ads.GetZone(this.InterstitialZoneId).Enabled)
        {
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdColonyInterstitial,
                Place = place,
                IsFilled = false,
            });
            if (completeAction != null)
            {
                completeAction(false);
            }
            this.Place = string.Empty;
            yield break;
        }
        Debug.Log("AdColony: PlayInterstitialAd: " + InterstitialZoneId);
        _isRequestAnswered = false;
        _ad = null;
        AdColony.Ads.RequestInterstitialAd(this.InterstitialZoneId, null);
        while (!_isRequestAnswered)
        {
            yield return null;
        }
        if (_ad != null)
        {
            bool? isEnded = null;
            this.Place = place;
            // AdsOnOnClosed runs this delegate when the ad closes, which releases the wait below.
            _completeAction = delegate
            {
                isEnded = true;
            };
            AdColony.Ads.ShowAd(_ad);
            while (isEnded == null)
            {
                yield return null;
            }
            if (completeAction != null)
            {
                completeAction(true);
            }
        }
        else
        {
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdColonyInterstitial,
                Place = place,
                IsFilled = false,
            });
            if (completeAction != null)
            {
                completeAction(false);
            }
            this.Place = string.Empty;
        }
    }

    /// <summary>
    /// Both this and IsAvailiable ignore zoneId and report only whether Init completed.
    /// </summary>
    public bool IsReady(string zoneId)
    {
        if (!this.IsInitialized)
        {
            return false;
        }
        return true;
    }

    public bool IsAvailiable(string zoneId)
    {
        if (!this.IsInitialized)
        {
            return false;
        }
        return true;
    }
}
