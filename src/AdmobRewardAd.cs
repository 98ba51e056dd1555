/*
 * Shows Google Mobile Ads rewarded videos through the shared RewardBasedVideoAd.Instance and
 * tracks progress in State. Init subscribes to the instance's events and may start the first load
 * of the platform-specific ad unit. The handlers run on the main thread, update State and deliver
 * the stored RewardAdResult callback. ProcessShow waits for a load to settle, shows the video, and
 * polls until a reward or a close moves State off Showing.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobRewardAd : BaseRewardAd
{
    public enum AdState
    {
        None,
        Initialized,
        Loading,
        FailedToLoad,
        Loaded,
        Showing,
        Shown,
        Rewarded,
    }

    /// <summary>
    /// Static, so it is shared by every instance and holds the ad unit id most recently requested
    /// by any of them. Init skips its first load when this is already set, and OnAdClosed reloads
    /// only when this instance's last request is still the latest one.
    /// </summary>
    private static string _globalAdUnitId;
    /// <summary>
    /// Holds the show caller's callback until a reward or a close uses it. Whichever comes first
    /// clears it, so each show reports once.
    /// </summary>
    private Action<RewardAdResult> _rewardedAction;
    private string _androidAdUnitId;
    private string _iosAdUnitId;
    private RewardBasedVideoAd _rewardVideoAdObject;
    private string _currentAdUnitId;
    private bool _isShowing;

    public AdState State { get; protected set; }
    public string Place { get; protected set; }

    public override void Init()
    {
        if (IsInitialized)
        {
            return;
        }

        IsInitialized = true;
        _androidAdUnitId = G.AdsSettings.AndroidAdmobRewardAdId;
        _iosAdUnitId = G.AdsSettings.IosAdmobRewardAdId;
        if (BuildSettings.Build == BuildType.Test)
        {
            Debug.Log("AndroidAdUnitId: " + _androidAdUnitId);
            Debug.Log("IosAdUnitId: " + _iosAdUnitId);
        }

        // Every instance subscribes to this same shared object, so the handlers of all initialized
        // instances receive its events.
        _rewardVideoAdObject = RewardBasedVideoAd.Instance;
        _rewardVideoAdObject.OnAdClosed += OnAdClosed;
        _rewardVideoAdObject.OnAdFailedToLoad += OnAdFailedToLoad;
        _rewardVideoAdObject.OnAdLeavingApplication += OnAdLeavingApplication;
        _rewardVideoAdObject.OnAdLoaded += OnAdLoaded;
        _rewardVideoAdObject.OnAdOpening += OnAdOpening;
        _rewardVideoAdObject.OnAdRewarded += OnAdRewarded;
        _rewardVideoAdObject.OnAdStarted += OnAdStarted;

        State = AdState.Initialized;
        if (string.IsNullOrEmpty(_globalAdUnitId))
        {
            Load();
        }
    }

    public override bool IsAvailable()
    {
        return State == AdState.Loaded;
    }

    public override bool IsReady()
    {
        return State == AdState.Loaded || State == AdState.FailedToLoad;
    }

    public override bool IsPlaying()
    {
        return State == AdState.Showing;
    }

    private void OnAdStarted(object sender, EventArgs eventArgs)
    {
        Debug.Log("RewardVideoAd OnAdStarted");
    }

    private void OnAdRewarded(object sender, Reward reward)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("RewardVideoAd OnAdRewarded");
            // Rewarded also ends the ProcessShow wait loop, and OnAdClosed keeps this state
            // instead of overwriting it with Shown.
            State = AdState.Rewarded;
            if (_rewardedAction != null)
            {
                // Example: a reward followed by a close delivers only RewardAdResult(true, false),
                // because the callback is cleared here before OnAdClosed checks it.
                _rewardedAction(new RewardAdResult(true, false));
                _rewardedAction = null;
            }
            G.EventSystem.Trigger(new OnRewardAd
            {
                Type = AdsType.AdmobRewardVideo,
                Place = Place,
            });
        });
    }

    private void OnAdOpening(object sender, EventArgs eventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("RewardVideoAd OnAdOpening");
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdmobRewardVideo,
                Place = Place,
                IsFilled = true,
            });
        });
    }

    private void OnAdLoaded(object sender, EventArgs eventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("RewardVideoAd OnAdLoaded");
            State = AdState.Loaded;
        });
    }

    private void OnAdLeavingApplication(object sender, EventArgs eventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("RewardVideoAd OnAdLeavingApplication");
            G.EventSystem.Trigger(new OnClickAd
            {
                Type = AdsType.AdmobRewardVideo,
                Place = Place,
            });
        });
    }

    private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("RewardVideoAd OnAdFailedToLoad: " + adFailedToLoadEventArgs.Message);
            State = AdState.FailedToLoad;
        });
    }

    private void OnAdClosed(object sender, EventArgs eventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("RewardVideoAd OnAdClosed");
            if (State != AdState.Rewarded)
            {
                State = AdState.Shown;
            }
            // A callback is still pending here only when the video closed without a reward first,
            // so the caller gets RewardAdResult(false, true).
            if (_rewardedAction != null)
            {
                _rewardedAction(new RewardAdResult(false, true));
                _rewardedAction = null;
            }
            // Example: instance A loads id X, then instance B loads id Y, so the global id becomes
            // Y. On a close, A's handler skips the reload, while B's handler, whose id matches,
            // performs it.
            if (_currentAdUnitId == _globalAdUnitId)
            {
                Load();
            }
        });
    }

    public override void Load()
    {
        // Only a pending or completed load is skipped. Every other state, including Showing,
        // FailedToLoad and Shown, starts a new request.
        if (State == AdState.Loaded || State == AdState.Loading)
        {
            return;
        }
        State = AdState.Loading;
        // Uses the iOS id on iPhone players and the Android id on every other platform.
        string adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? _iosAdUnitId : _androidAdUnitId;
        if (string.IsNullOrEmpty(adUnitId))
        {
            State = AdState.FailedToLoad;
            return;
        }
        AdRequest adRequest = new AdRequest.Builder().Build();
        _rewardVideoAdObject.LoadAd(adRequest, adUnitId);
        // The ids are recorded only after LoadAd is called, so an empty id never becomes the
        // global or current id.
        _globalAdUnitId = adUnitId;
        _currentAdUnitId = adUnitId;
    }

    public override IEnumerator ProcessLoad()
    {
        Load();
        while (!IsReady())
        {
            yield return null;
        }
    }

    public override void Show(Action<RewardAdResult> rewardedAction, string place = "")
    {
        G.Ads.StartCoroutine(ProcessShow(rewardedAction, place));
    }

    public override IEnumerator ProcessShow(Action<RewardAdResult> rewardedAction, string place = "")
    {
        // In the editor the callback gets RewardAdResult(false, false) at once and nothing is
        // loaded or shown.
        if (Application.isEditor)
        {
            rewardedAction(new RewardAdResult(false, false));
            yield break;
        }
        if (_isShowing)
        {
            rewardedAction(new RewardAdResult(false, false));
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdmobRewardVideo,
                Place = place,
                IsFilled = false,
            });
            yield break;
        }
        // _isShowing also covers the load wait, so a concurrent ProcessShow is turned away as
        // unfilled.
        _isShowing = true;
        yield return G.Ads.StartCoroutine(ProcessLoad());
        if (State == AdState.FailedToLoad)
        {
            _isShowing = false;
            rewardedAction(new RewardAdResult(false, false));
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdmobRewardVideo,
                Place = place,
                IsFilled = false,
            });
            yield break;
        }
        _rewardedAction = rewardedAction;
        Place = place;
        _rewardVideoAdObject.Show();
        State = AdState.Showing;
        // The loop ends when OnAdRewarded sets Rewarded or OnAdClosed sets Shown. Those handlers,
        // not this coroutine, deliver the result to the caller.
        while (State == AdState.Showing)
        {
            yield return null;
        }
        _isShowing = false;
    }
}
