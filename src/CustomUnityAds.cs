/*
 * Only records that Init has run, and Init sets the flag once.
 */
using UnityEngine;

public class CustomUnityAds
{
	public bool IsInitialized { get; private set; }

	public void Init()
	{
		if (IsInitialized)
		{
			return;
		}
		IsInitialized = true;
	}
}
