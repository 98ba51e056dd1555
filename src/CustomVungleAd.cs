/*
 * Wraps the Vungle plugin for rewarded and interstitial ads, and acts only when the publisher type
 * is Linevungle. ProcessPlayInternal records the place and ad type, starts playback, and waits for
 * the finished event, which passes the completion flag back through _finishedAction. Start and
 * completed-view events are broadcast as OnShowAd and OnRewardAd, typed from CurrentAdType. Init
 * subscribes the event handlers once.
 */
using System;
using System.Collections;
using UnityEngine;

public class CustomVungleAd
{
	public enum AdType
	{
		None,
		Interstitial,
		RewardAd
	}

	/// <summary>
	/// Set for each play and cleared after its single call.
	/// </summary>
	private Action<bool> _finishedAction;

	private string _appId;

	public AdType CurrentAdType { get; private set; }

	public bool IsInitialized { get; private set; }

	public string Place { get; private set; }

	public void Init()
	{
		if (G.BuildSettings.PublisherType == PublisherType.Linevungle && !IsInitialized)
		{
			IsInitialized = true;
			_appId = G.AdsSettings.AndroidVungleId;
			Debug.Log( "123bjl: _appId: " + _appId);
			Vungle.init(G.AdsSettings.AndroidVungleId, G.AdsSettings.IosVungleId, string.Empty);
			Vungle.adPlayableEvent += OnAdPlayableEvent;
			Vungle.onAdStartedEvent += OnAdStartedEvent;
			Vungle.onAdFinishedEvent += OnAdFinishedEvent;
			Vungle.onLogEvent += OnLogEvent;
			Vungle.setLogEnable(true);
		}
	}

	public bool IsReady()
	{
		if (G.BuildSettings.PublisherType != PublisherType.Linevungle)
		{
			return false;
		}
		return Vungle.isAdvertAvailable();
	}

	private void OnLogEvent(string message)
	{
		Debug.Log( "123bjl: OnLogEvent: " + message);
	}

	private void OnAdPlayableEvent(bool isPlayable)
	{
		Debug.Log( "123bjl: OnAdPlayableEvent: " + isPlayable);
	}

	private void OnAdStartedEvent()
	{
		G.EventSystem.Trigger(new OnShowAd
		{
			Type = ((CurrentAdType == AdType.RewardAd) ? AdsType.VungleRewardAd : AdsType.VungleInterstitial),
			Place = Place,
			IsFilled = true
		});
		Debug.Log( "123bjl: OnAdStartedEvent");
	}

	/// <summary>
	/// Raises the reward event only for completed views, and does so for interstitials too, typed
	/// as VungleInterstitial.
	/// </summary>
	private void OnAdFinishedEvent(AdFinishedEventArgs e)
	{
		if (e.IsCompletedView)
		{
			G.EventSystem.Trigger(new OnRewardAd
			{
				Type = ((CurrentAdType == AdType.RewardAd) ? AdsType.VungleRewardAd : AdsType.VungleInterstitial),
				Place = Place
			});
		}
		CurrentAdType = AdType.None;
		if (_finishedAction != null)
		{
			_finishedAction(e.IsCompletedView);
			_finishedAction = null;
		}
		Debug.Log( "123bjl: OnAdFinishedEvent: " + e.IsCompletedView);
	}

	public IEnumerator ProcessPlayRewardAd(string place, Action<RewardAdResult> rewardedAction = null)
	{
		yield return G.Ads.StartCoroutine(ProcessPlayInternal(AdType.RewardAd, place, rewardedAction));
	}

	public IEnumerator ProcessPlayInterstitialAd(string place, Action<RewardAdResult> completeAction = null)
	{
		yield return G.Ads.StartCoroutine(ProcessPlayInternal(AdType.Interstitial, place, completeAction));
	}

	private IEnumerator ProcessPlayInternal(AdType type, string place, Action<RewardAdResult> completeAction = null)
	{
		// When Vungle is inactive or no ad is available, it emits an unfilled OnShowAd and reports
		// a result of (false, false).
		if (G.BuildSettings.PublisherType != PublisherType.Linevungle || !Vungle.isAdvertAvailable())
		{
			G.EventSystem.Trigger(new OnShowAd
			{
				Type = ((type == AdType.RewardAd) ? AdsType.VungleRewardAd : AdsType.VungleInterstitial),
				Place = place,
				IsFilled = false
			});
			completeAction?.Invoke(new RewardAdResult(false, false));
			Place = string.Empty;
			yield break;
		}
		Place = place;
		CurrentAdType = type;
		bool? isEnded = null;
		// Stored in a field so that the global finished handler can end this coroutine's wait.
		_finishedAction = delegate(bool p)
		{
			isEnded = p;
		};
		Debug.Log( "123bjl: playAd: " + type);
		Vungle.playAd(false, string.Empty, 6);
		while (!isEnded.HasValue)
		{
			yield return null;
		}
		// Passes the completion flag and its negation, so a view that was not completed yields
		// (false, true).
		completeAction?.Invoke(new RewardAdResult(isEnded.Value, !isEnded.Value));
		CurrentAdType = AdType.None;
	}

	public void Pause()
	{
		if (G.BuildSettings.PublisherType == PublisherType.Linevungle)
		{
			Vungle.onPause();
		}
	}

	public void Resume()
	{
		if (G.BuildSettings.PublisherType == PublisherType.Linevungle)
		{
			Vungle.onResume();
		}
	}
}
