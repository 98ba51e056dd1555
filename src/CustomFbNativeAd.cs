/*
 * Keeps a cache of Audience Network native ads with their text fields and downloaded textures,
 * holding up to FacebookNativeAdCacheCount entries. While the cache is below capacity, Load
 * fetches a new ad through LoadInternal. Once it is full, Load rotates the oldest entry: a stale
 * entry is disposed and replaced by a fresh load, and a recent one is registered on the new target
 * and moved to the back. Callers receive results through loadedAction(success, info). Dispose
 * releases an entry's ad and textures, and DisposeAll does this for the whole cache and then
 * empties it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AudienceNetwork;
using UnityEngine;

public class CustomFbNativeAd
{
	public class Info
	{
		public NativeAd NativeAd;

		public string Title;

		public string Subtitle;

		public string SocialContext;

		public string ButtonLabel;

		/// <summary>
		/// Time.realtimeSinceStartup recorded just after the load request, used to judge whether a
		/// cached ad is stale.
		/// </summary>
		public float LoadTime;

		public Texture2D IconTexture;

		public Texture2D CoverTexture;

		public Texture2D AdChoicesTexture;

		public string AdChoicesLink;

		/// <summary>
		/// Raises an AdChoices click event and opens AdChoicesLink.
		/// </summary>
		public Action AdChoicesAction;
	}

	/// <summary>
	/// skipLoading only stops Load from setting this to true. Load's other exit paths clear it.
	/// </summary>
	public bool IsLoading;

	private readonly List<Info> _loadedAdList = new List<Info>();

	public int LoadedAdCount => _loadedAdList.Count;

	public bool IsInitialized { get; private set; }

	public void Init()
	{
		if (IsInitialized)
		{
			return;
		}
		IsInitialized = true;
		if (BuildSettings.Build == BuildType.Test)
		{
			AdSettings.AddTestDevice("E9ED93C7E178E7C90F3FCA4EC31805C4");
			AdSettings.AddTestDevice("0d06b9cf8a75ee822d134968d1974eb7");
		}
	}

	/// <summary>
	/// In the editor it waits half a second and reports failure without making a request. A cache
	/// size of zero or less returns without calling loadedAction.
	/// </summary>
	public IEnumerator Load(FbNativeAdTarget adTarget, Action<bool, Info> loadedAction, bool skipLoading, string place = "")
	{
		if (!IsInitialized || !G.Ads.BannerAdEnabled)
		{
			loadedAction?.Invoke(false, null);
			IsLoading = false;
			yield break;
		}
		if (!skipLoading)
		{
			IsLoading = true;
		}
		if (Application.isEditor)
		{
			yield return new WaitForUnscaledSeconds(0.5f);
			loadedAction?.Invoke(false, null);
			IsLoading = false;
			yield break;
		}
		if (G.AdsSettings.FacebookNativeAdCacheCount <= 0)
		{
			IsLoading = false;
			yield break;
		}
		if (_loadedAdList.Count < G.AdsSettings.FacebookNativeAdCacheCount)
		{
			yield return G.Ads.StartCoroutine(LoadInternal(adTarget, loadedAction, place));
			IsLoading = false;
			yield break;
		}
		// With capacity reached, the oldest entry is taken out. For example, with a maximum
		// refresh interval of 60, an entry loaded at 100 is reused at 150 (160 > 150) but replaced
		// at 170.
		Info adInfo = _loadedAdList[0];
		_loadedAdList.RemoveAt(0);
		if (adInfo.LoadTime + G.AdsSettings.FacebookNativeAdMaximumRefreshInterval < Time.realtimeSinceStartup)
		{
			Dispose(adInfo);
			yield return G.Ads.StartCoroutine(LoadInternal(adTarget, loadedAction, place));
			IsLoading = false;
		}
		else
		{
			// The reused entry is registered on the new target and added back at the end, so
			// cached ads are served in turn.
			adInfo.NativeAd.RegisterGameObjectForImpression(adTarget, UICamera.mainCamera);
			loadedAction(true, adInfo);
			_loadedAdList.Add(adInfo);
			IsLoading = false;
		}
	}

	/// <summary>
	/// Polls isLoaded, which the SDK callbacks set. If no callback arrives within 10 seconds of
	/// real time, it reports failure and disposes the ad. After a callback, it downloads the icon,
	/// cover and AdChoices textures one after another. A missing texture reports failure and
	/// disposes the entry; otherwise the entry is cached and isLoaded.Value is reported.
	/// </summary>
	private IEnumerator LoadInternal(FbNativeAdTarget adTarget, Action<bool, Info> loadedAction, string place = "")
	{
		bool? isLoaded = null;
		string facebookNativeAdPlacementId = G.AdsSettings.AndroidFacebookNativeAdPlacementId;
		NativeAd fbNativeAd = new NativeAd(facebookNativeAdPlacementId);
		fbNativeAd.RegisterGameObjectForImpression(adTarget, UICamera.mainCamera);
		fbNativeAd.NativeAdDidLoad = delegate
		{
			if (BuildSettings.Build == BuildType.Test)
			{
				Debug.Log( "Native ad loaded.");
			}
			isLoaded = true;
		};
		fbNativeAd.NativeAdDidFailWithError = delegate(string error)
		{
			Debug.Log( "Native ad failed to load with error: " + error);
			isLoaded = false;
		};
		fbNativeAd.NativeAdWillLogImpression = delegate
		{
			if (BuildSettings.Build == BuildType.Test)
			{
				Debug.Log( "Native ad logged impression.");
			}
		};
		fbNativeAd.NativeAdDidClick = delegate
		{
			if (BuildSettings.Build == BuildType.Test)
			{
				Debug.Log( "Native ad clicked.");
			}
			G.EventSystem.Trigger(new OnClickAd
			{
				Type = AdsType.Native,
				Place = place
			});
		};
		fbNativeAd.LoadAd();
		float loadTime = Time.realtimeSinceStartup;
		if (BuildSettings.Build == BuildType.Test)
		{
			Debug.Log( "Native ad start load");
		}
		float timeout = Time.realtimeSinceStartup + 10f;
		while (!isLoaded.HasValue)
		{
			if (timeout <= Time.realtimeSinceStartup)
			{
				loadedAction?.Invoke(false, null);
				fbNativeAd.Dispose();
				yield break;
			}
			yield return null;
		}
		if (BuildSettings.Build == BuildType.Test)
		{
			Debug.Log( $"Native ad loaded: {isLoaded.Value}");
		}
		Texture2DRequest iconTextureRequest = new Texture2DRequest(fbNativeAd.IconImageURL);
		yield return G.Ads.StartCoroutine(G.ResourceManager.ProcessLoadTextureFromUrl(iconTextureRequest));
		Texture2DRequest coverTextureRequest = new Texture2DRequest(fbNativeAd.CoverImageURL);
		yield return G.Ads.StartCoroutine(G.ResourceManager.ProcessLoadTextureFromUrl(coverTextureRequest));
		Texture2DRequest adChoicesTextureRequest = new Texture2DRequest(fbNativeAd.AdChoicesImageURL);
		yield return G.Ads.StartCoroutine(G.ResourceManager.ProcessLoadTextureFromUrl(adChoicesTextureRequest));
		Info info = new Info
		{
			NativeAd = fbNativeAd,
			Title = fbNativeAd.Title,
			Subtitle = fbNativeAd.Subtitle,
			SocialContext = fbNativeAd.SocialContext,
			ButtonLabel = fbNativeAd.CallToAction,
			IconTexture = iconTextureRequest.Texture2D,
			CoverTexture = coverTextureRequest.Texture2D,
			AdChoicesTexture = adChoicesTextureRequest.Texture2D,
			AdChoicesLink = fbNativeAd.AdChoicesLinkURL,
			LoadTime = loadTime
		};
		// The closure reads info.AdChoicesLink when it is clicked, not when it is created.
		info.AdChoicesAction = delegate
		{
			G.EventSystem.Trigger(new OnClickAd
			{
				Type = AdsType.AdChoices,
				Place = place
			});
			Debug.Log( $"AdChoicesLink Clicked: {info.AdChoicesLink}");
			Application.OpenURL(info.AdChoicesLink);
		};
		bool isImageMissing = iconTextureRequest.Texture2D == null || coverTextureRequest.Texture2D == null;
		bool isAdChoicesImageMissing = adChoicesTextureRequest.Texture2D == null;
		if (isImageMissing || isAdChoicesImageMissing)
		{
			loadedAction?.Invoke(false, null);
			Dispose(info);
		}
		else
		{
			_loadedAdList.Add(info);
			loadedAction?.Invoke(isLoaded.Value, info);
		}
	}

	public void DisposeAll()
	{
		if (IsInitialized)
		{
			foreach (Info loadedAd in _loadedAdList)
			{
				if (loadedAd != null && loadedAd.NativeAd != null)
				{
					Dispose(loadedAd);
				}
			}
			_loadedAdList.Clear();
		}
	}

	/// <summary>
	/// Nulls each field after releasing it, so calling Dispose twice is harmless. The entry is not
	/// removed from _loadedAdList here.
	/// </summary>
	public void Dispose(Info info)
	{
		if (!IsInitialized || info == null)
		{
			return;
		}
		if (info.NativeAd != null)
		{
			info.NativeAd.Dispose();
			info.NativeAd = null;
		}
		if (info.IconTexture != null)
		{
			UnityEngine.Object.DestroyImmediate(info.IconTexture);
			info.IconTexture = null;
		}
		if (info.CoverTexture != null)
		{
			UnityEngine.Object.DestroyImmediate(info.CoverTexture);
			info.CoverTexture = null;
		}
		if (info.AdChoicesTexture != null)
		{
			UnityEngine.Object.DestroyImmediate(info.AdChoicesTexture);
			info.AdChoicesTexture = null;
		}
	}
}
