/*
 * Implements BaseInterstitialAd with no ad network behind it. It reports itself as always
 * available and ready and never playing, loading does nothing, and ProcessShow finishes at once,
 * reporting false.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class EmptyInterstitialAd : BaseInterstitialAd
{
	public override void Init()
	{
		IsInitialized = true;
	}

	public override bool IsAvailable()
	{
		return true;
	}

	public override bool IsReady()
	{
		return true;
	}

	public override bool IsPlaying()
	{
		return false;
	}

	public override void Load(Action completeAction = null)
	{
	}

	public override IEnumerator ProcessLoad(Action completeAction = null)
	{
		yield break;
	}

	/// <summary>
	/// Unlike ProcessShow, this never invokes completeAction.
	/// </summary>
	public override void Show(string place = "", Action<bool> completeAction = null)
	{
	}

	public override IEnumerator ProcessShow(string place = "", Action<bool> completeAction = null)
	{
		completeAction?.Invoke(false);
		yield break;
	}
}
