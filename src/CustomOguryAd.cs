/*
 * Adapts the WPresage SDK callback interface to a coroutine. ProcessPlay stores the completion
 * callback, asks the SDK to serve an ad, and waits until a callback clears it. OnAdClosed,
 * OnAdNotAvailable and OnAdError each invoke the stored callback once and null it; closing reports
 * true and queues the next load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomOguryAd : WPresage.IADHandler
{
	private Action<bool> _completeAction;

	private Action<bool> _loadedAction;

	public bool IsInitialized { get; protected set; }

	public void Init()
	{
		if (!IsInitialized)
		{
			IsInitialized = true;
			WPresage.Initialize(G.AdsSettings.OguryApiKey);
			WPresage.Load(this);
		}
	}

	public bool IsReady()
	{
		return WPresage.CanShow();
	}

	public void OnAdAvailable()
	{
		Debug.Log( "2n13kj1n2l3: ad available");
	}

	public void OnAdNotAvailable()
	{
		Debug.Log( "2n13kj1n2l3: no ad available");
		if (_completeAction != null)
		{
			_completeAction(false);
			_completeAction = null;
		}
	}

	public void OnAdLoaded()
	{
		Debug.Log( "2n13kj1n2l3: an ad in loaded, ready to be shown");
	}

	public void OnAdDisplayed()
	{
		Debug.Log( "2n13kj1n2l3: ad displayed");
	}

	public void OnAdClosed()
	{
		Debug.Log( "2n13kj1n2l3: ad closed");
		if (_completeAction != null)
		{
			_completeAction(true);
			_completeAction = null;
		}
		WPresage.Load(this);
	}

	public void OnAdError(int code)
	{
		Debug.Log( "2n13kj1n2l3: error with code: " + code);
		if (_completeAction != null)
		{
			_completeAction(false);
			_completeAction = null;
		}
	}

	/// <summary>
	/// When no ad can be shown, it reports false at once and requests a load so that a later call
	/// can succeed. Otherwise it keeps waiting until OnAdClosed, OnAdNotAvailable or OnAdError
	/// clears _completeAction.
	/// </summary>
	public IEnumerator ProcessPlay(string place, Action<bool> completeAction)
	{
		_completeAction = completeAction;
		if (!WPresage.CanShow())
		{
			Debug.Log( "2n13kj1n2l3: WPresage.CanShow() == false");
			if (_completeAction != null)
			{
				_completeAction(false);
				_completeAction = null;
			}
			WPresage.Load(this);
			yield break;
		}
		WPresage.AdToServe(this);
		while (_completeAction != null)
		{
			yield return null;
		}
	}
}
