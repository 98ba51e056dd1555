/*
 * Shows Google Mobile Ads interstitials through a small state machine kept in State. LoadInternal
 * creates a new InterstitialAd and subscribes to its events. The SDK handlers run their work on
 * the main thread and move State to Loaded, FailedToLoad or Shown, and a close starts the next
 * load. ProcessLoad polls until a load attempt settles. ProcessShow waits on it, shows the ad,
 * then polls until State leaves Showing before reporting success.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobInterstitialAd : BaseInterstitialAd
{
    /// <summary>
    /// Replaced on every real load request, and the previous instance is destroyed before the new
    /// one is created and subscribed.
    /// </summary>
    private InterstitialAd _interstitialAdObject;
    /// <summary>
    /// Blocks overlapping ProcessShow calls. It is separate from State because it is already true
    /// during the load wait, before State becomes Showing.
    /// </summary>
    private bool _isShowing;

    public enum AdState
    {
        None,
        Initialized,
        Loading,
        FailedToLoad,
        Loaded,
        Showing,
        Shown,
    }

    public string Place { get; protected set; }
    public AdState State { get; protected set; }

    public override void Init()
    {
        if (IsInitialized)
        {
            return;
        }
        IsInitialized = true;
        State = AdState.Initialized;
        Load();
    }

    public override bool IsAvailable()
    {
        return State == AdState.Loaded;
    }

    public override bool IsReady()
    {
        // Ready means the last load attempt has finished either way, which is what ProcessLoad
        // waits for. FailedToLoad counts so that the wait also ends on failure.
        return State == AdState.Loaded || State == AdState.FailedToLoad;
    }

    public override bool IsPlaying()
    {
        return State == AdState.Showing;
    }

    private void OnAdOpening(object sender, EventArgs eventArgs)
    {
        // Each SDK handler defers its work through G.App.ExecuteOnMainThread before it touches
        // State or raises events.
        G.App.ExecuteOnMainThread(() =>
        {
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdmobInterstitial,
                Place = Place,
                IsFilled = true,
            });
            Debug.Log("InterstitialAd OnAdOpening");
        });
    }

    private void OnAdLoaded(object sender, EventArgs eventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("InterstitialAd OnAdLoaded");
            State = AdState.Loaded;
        });
    }

    private void OnAdLeavingApplication(object sender, EventArgs eventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("InterstitialAd OnAdLeavingApplication");
            G.EventSystem.Trigger(new OnClickAd
            {
                Type = AdsType.AdmobInterstitial,
                Place = Place,
            });
        });
    }

    private void OnadFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("InterstitialAd OnadFailedToLoad");
            State = AdState.FailedToLoad;
        });
    }

    private void OnAdClosed(object sender, EventArgs eventArgs)
    {
        G.App.ExecuteOnMainThread(() =>
        {
            Debug.Log("InterstitialAd OnAdClosed");
            // Setting Shown ends the polling loop in ProcessShow, and the immediate Load prepares
            // the next interstitial.
            State = AdState.Shown;
            Load();
        });
    }

    private void LoadInternal()
    {
        // Skips the request while an ad is loading, loaded or on screen. None, Initialized,
        // FailedToLoad and Shown all allow a new request, so a failed load is retried on the next
        // call.
        if (State == AdState.Loaded || State == AdState.Loading || State == AdState.Showing)
        {
            return;
        }
        State = AdState.Loading;
        string adUnitId = G.AdsSettings.AndroidAdmobInterstitialsAdId;
        // Only the Android ad unit id is read. An empty id fails the load at once, before any ad
        // object is created.
        if (string.IsNullOrEmpty(adUnitId))
        {
            State = AdState.FailedToLoad;
            return;
        }
        if (_interstitialAdObject != null)
        {
            _interstitialAdObject.Destroy();
        }
        _interstitialAdObject = new InterstitialAd(adUnitId);
        _interstitialAdObject.OnAdOpening += OnAdOpening;
        _interstitialAdObject.OnAdClosed += OnAdClosed;
        _interstitialAdObject.OnAdFailedToLoad += OnadFailedToLoad;
        _interstitialAdObject.OnAdLeavingApplication += OnAdLeavingApplication;
        _interstitialAdObject.OnAdLoaded += OnAdLoaded;
        AdRequest adRequest = new AdRequest.Builder().Build();
        _interstitialAdObject.LoadAd(adRequest);
    }

    public override void Load(Action completeAction = null)
    {
        G.Ads.StartCoroutine(ProcessLoad(completeAction));
    }

    public override IEnumerator ProcessLoad(Action completeAction = null)
    {
        LoadInternal();
        while (!IsReady())
        {
            yield return null;
        }
        if (completeAction != null)
        {
            completeAction();
        }
    }

    public override void Show(string place = "", Action<bool> completeAction = null)
    {
        G.Ads.StartCoroutine(ProcessShow(place, completeAction));
    }

    public override IEnumerator ProcessShow(string place = "", Action<bool> completeAction = null)
    {
        // A second show while one is in progress is reported as unfilled and completed with false,
        // and the current ad is not touched.
        if (_isShowing)
        {
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdmobInterstitial,
                Place = place,
                IsFilled = false,
            });
            if (completeAction != null)
            {
                completeAction(false);
            }
            yield break;
        }
        _isShowing = true;
        yield return G.Ads.StartCoroutine(ProcessLoad());
        // Example: with an empty ad unit id, LoadInternal sets FailedToLoad right away, IsReady is
        // true at once, and this branch reports an unfilled show.
        if (State == AdState.FailedToLoad)
        {
            _isShowing = false;
            G.EventSystem.Trigger(new OnShowAd
            {
                Type = AdsType.AdmobInterstitial,
                Place = place,
                IsFilled = false,
            });
            if (completeAction != null)
            {
                completeAction(false);
            }
            yield break;
        }
        State = AdState.Showing;
        Place = place;
        _interstitialAdObject.Show();
        // Exits once OnAdClosed sets Shown, after which the completion callback reports true.
        while (State == AdState.Showing)
        {
            yield return null;
        }
        _isShowing = false;
        if (completeAction != null)
        {
            completeAction(true);
        }
    }
}
