/*
 * Wraps a Google Mobile Ads BannerView. Its visibility depends on an enabled flag and a show
 * reference count, and every show rebuilds the banner by destroying the old view and loading a new
 * one at the requested position and size. The public calls lead into the private Show, which
 * starts the ProcessShow coroutine, or into the private Hide, which destroys the view. Load
 * callbacks run through ExecuteOnMainThread and update State, and ProcessShow polls State while a
 * load is in progress. Init subscribes to OnShowAd so that native ad results can switch the banner
 * off or on, and most public entry points do nothing until Init has run.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

public class CustomBannerAd
{
	public enum AdState
	{
		None,
		Initialized,
		Loading,
		FailedToLoad,
		Loaded,
		Showing,
		Hide
	}

	private BannerView _bannerAdObject;

	/// <summary>
	/// Net balance of show (+1) and hide (-1) requests, starting at 0. The banner may show while
	/// the count is zero or above, so one unmatched hide (0 → -1) keeps it hidden until a matching
	/// show brings the count back to 0.
	/// </summary>
	private int _showRefCount;

	private AdPosition _bannerShowingPosition;

	/// <summary>
	/// Set by Start. OnAdLoaded checks it when the first load completes.
	/// </summary>
	private bool _isActive;

	private bool _isFirstLoaded;

	/// <summary>
	/// Set as soon as ProcessShow begins a reload. If Hide clears it during the wait, ProcessShow
	/// destroys the new view instead of showing it.
	/// </summary>
	private bool _isShowing;

	private bool _isResumeToShow;

	/// <summary>
	/// Time.time at which the current timed hide ends. Later Hide(float) calls extend it instead of
	/// restarting it.
	/// </summary>
	private float _hideTargetTime;

	/// <summary>
	/// Enabled state saved by Pause so that Resume can restore it.
	/// </summary>
	private bool _prevEnableState;

	public AdState State { get; private set; }

	public bool IsInitialized { get; private set; }

	public string Place { get; private set; }

	public BannerAdPositionType DefaultAdPosition { get; private set; }

	public bool IsEnabled { get; private set; }

	/// <summary>
	/// Even when enabling, a negative reference count keeps the banner hidden. Disabling only
	/// destroys the view and leaves the count unchanged.
	/// </summary>
	public void SetEnable(bool isEnable)
	{
		if (IsInitialized)
		{
			Debug.Log("SetEnable: " + isEnable);
			IsEnabled = isEnable;
			if (IsEnabled)
			{
				if (_showRefCount >= 0)
				{
					Show();
				}
				else
				{
					Hide();
				}
			}
			else
			{
				Hide();
			}
		}
	}

	/// <summary>
	/// Requests a show only on the first call after Init. ProcessShow also requires IsEnabled, so
	/// nothing appears until SetEnable(true) has been called.
	/// </summary>
	public void Start()
	{
		if (IsInitialized)
		{
			if (!_isActive)
			{
				Show();
			}
			_isActive = true;
		}
	}

	/// <summary>
	/// Passes the current showing flag as the view state. A visible banner therefore adds one to
	/// the count and a hidden one subtracts one, and the banner reloads at the new position while
	/// the count stays at zero or above.
	/// </summary>
	public void ChangeAdPosition(BannerAdPositionType positionType)
	{
		DefaultAdPosition = positionType;
		SetViewStateRef(_isShowing, positionType);
	}

	/// <summary>
	/// Each call moves the count by one and then shows or hides to match it. A height of -1 lets
	/// Load derive the height from the screen.
	/// </summary>
	public void SetViewStateRef(bool viewState, BannerAdPositionType positionType = BannerAdPositionType.Default, int height = -1)
	{
		if (IsInitialized)
		{
			if (viewState)
			{
				_showRefCount++;
			}
			else
			{
				_showRefCount--;
			}
			Debug.Log("SetViewStateRef: " + _showRefCount);
			Debug.Log("RefCount: " + _showRefCount);
			if (_showRefCount >= 0)
			{
				Show(positionType, height);
			}
			else
			{
				Hide();
			}
		}
	}

	/// <summary>
	/// When a timed hide is already running, the extra time is added to it and no second coroutine
	/// starts. For example, Hide(5) at time 10 and then Hide(3) at time 12 keeps the banner hidden
	/// until 18.
	/// </summary>
	public void Hide(float time)
	{
		if (_hideTargetTime > Time.time)
		{
			_hideTargetTime += time;
			return;
		}
		_hideTargetTime = Time.time + time;
		G.Ads.StartCoroutine(ProcessHide());
	}

	/// <summary>
	/// Decrements the count and increments it again after the deadline, so the net effect on the
	/// reference count is zero.
	/// </summary>
	private IEnumerator ProcessHide()
	{
		SetViewStateRef(false);
		while (_hideTargetTime >= Time.time)
		{
			yield return null;
		}
		SetViewStateRef(true);
	}

	public void Init()
	{
		// Exits when either AdMob build flag is off, or when Init has already run, so the listener
		// is registered only once.
		if (!G.BuildSettings.IsAdmobBannerEnabled || !G.BuildSettings.IsAdmobEnabled || IsInitialized)
		{
			return;
		}
		IsInitialized = true;
		State = AdState.Initialized;
		DefaultAdPosition = G.AdsSettings.BannerAdPositionType;
		_isActive = false;
		_isFirstLoaded = false;
		G.EventSystem.RegisterListener<OnShowAd>(OnShowAd);
	}

	/// <summary>
	/// Default resolves through DefaultAdPosition. Every value other than Bottom maps to Top.
	/// </summary>
	private AdPosition GetAdPosition(BannerAdPositionType positionType)
	{
		if (positionType == BannerAdPositionType.Default)
		{
			if (DefaultAdPosition == BannerAdPositionType.Bottom)
			{
				return AdPosition.Bottom;
			}
			return AdPosition.Top;
		}
		if (positionType == BannerAdPositionType.Bottom)
		{
			return AdPosition.Bottom;
		}
		return AdPosition.Top;
	}

	/// <summary>
	/// Only native ad results matter here: a filled native ad disables the banner and an unfilled
	/// one enables it.
	/// </summary>
	private void OnShowAd(OnShowAd e)
	{
		if (e.Type == AdsType.Native)
		{
			SetEnable(!e.IsFilled);
		}
	}

	private void Load(BannerAdPositionType positionType = BannerAdPositionType.Default, int height = -1)
	{
		// A call made while a load is pending is ignored, so ProcessShow resets State before
		// calling Load.
		if (State == AdState.Loading)
		{
			Debug.Log("Skip loading, BannerAd is already loading");
			return;
		}
		State = AdState.Loading;
		string admobBannerAdId = G.AdsSettings.AndroidAdmobBannerAdId;
		// An empty ad unit id sets FailedToLoad at once, which ends ProcessShow's wait loop
		// without a request.
		if (string.IsNullOrEmpty(admobBannerAdId))
		{
			State = AdState.FailedToLoad;
			return;
		}
		AdSize adSize = new AdSize(width: CalculateBannerWidth(), height: (height == -1) ? CalculateBannerHeight() : height);
		_bannerAdObject = new BannerView(admobBannerAdId, adSize, GetAdPosition(positionType));
		_bannerAdObject.OnAdLoaded += OnAdLoaded;
		_bannerAdObject.OnAdFailedToLoad += OnAdFailedToLoad;
		_bannerAdObject.OnAdOpening += OnAdOpening;
		_bannerAdObject.OnAdClosed += OnAdClosed;
		_bannerAdObject.OnAdLeavingApplication += OnAdLeavingApplication;
		AdRequest request = new AdRequest.Builder().Build();
		_bannerAdObject.LoadAd(request);
		if (BuildSettings.Build == BuildType.Test)
		{
			Debug.Log("ASNDLK2nklsad: Load");
		}
	}

	private int CalculateBannerWidth()
	{
		if (BuildSettings.Build == BuildType.Test)
		{
			Debug.Log($"ASNDLK2nklsad: width: {Screen.width}");
			Debug.Log($"ASNDLK2nklsad: dpi: {Screen.dpi}");
		}
		// Converts pixels to density-independent units by dividing by the rounded factor dpi/160,
		// which is at least 1. For example, 1080 px at 480 dpi gives 1080 / 3 = 360.
		return Screen.width / Math.Max(1, Mathf.RoundToInt(Screen.dpi / 160f));
	}

	private int CalculateBannerHeight()
	{
		if (BuildSettings.Build == BuildType.Test)
		{
			Debug.Log($"ASNDLK2nklsad: dpi: {Screen.dpi}");
		}
		// Picks the banner height from the screen height in the same units. For example, 1920 px
		// at 480 dpi gives 640, which falls in the ≤800 band, so the height is 50.
		int screenHeightDp = Screen.height / Math.Max(1, Mathf.RoundToInt(Screen.dpi / 160f));
		if (screenHeightDp <= 400)
		{
			return 32;
		}
		if (screenHeightDp <= 800)
		{
			return 50;
		}
		return 90;
	}

	/// <summary>
	/// If banners are globally disabled, the loaded view is destroyed. On the first load, Start is
	/// called again when _isActive is set. On later loads the view is destroyed if the banner was
	/// disabled or the count went negative meanwhile.
	/// </summary>
	private void OnAdLoaded(object sender, EventArgs e)
	{
		G.App.ExecuteOnMainThread(delegate
		{
			Debug.Log( "BannerAd OnAdLoaded");
			State = AdState.Loaded;
			if (!G.Ads.BannerAdEnabled)
			{
				ForceHide();
			}
			else if (!_isFirstLoaded)
			{
				if (_isActive)
				{
					Start();
				}
				_isFirstLoaded = true;
			}
			else if (!IsEnabled || _showRefCount < 0)
			{
				ForceHide();
			}
			if (BuildSettings.Build == BuildType.Test)
			{
				Debug.Log("ASNDLK2nklsad: OnAdLoaded");
			}
		});
	}

	private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		G.App.ExecuteOnMainThread(delegate
		{
			Debug.Log( "BannerAd OnadFailedToLoad");
			State = AdState.FailedToLoad;
		});
	}

	private void OnAdOpening(object sender, EventArgs e)
	{
		G.App.ExecuteOnMainThread(delegate
		{
			G.EventSystem.Trigger(new OnShowAd
			{
				Type = AdsType.Banner,
				Place = Place,
				IsFilled = true
			});
			Debug.Log( "BannerAd OnAdOpening");
		});
	}

	private void OnAdClosed(object sender, EventArgs e)
	{
		G.App.ExecuteOnMainThread(delegate
		{
			Debug.Log( "BannerAd OnAdClosed");
			// Resetting to Initialized also ends a ProcessShow wait that is still polling for
			// Loading.
			State = AdState.Initialized;
		});
	}

	private void OnAdLeavingApplication(object sender, EventArgs e)
	{
		G.App.ExecuteOnMainThread(delegate
		{
			G.EventSystem.Trigger(new OnClickAd
			{
				Type = AdsType.Banner,
				Place = Place
			});
			Debug.Log( "BannerAd OnAdLeavingApplication");
		});
	}

	private void Show(BannerAdPositionType positionType = BannerAdPositionType.Default, int height = -1)
	{
		// Skips showing while any Facebook native ad is cached or when banners are globally
		// disabled.
		if (G.Ads.FbNativeAd.LoadedAdCount <= 0 && G.Ads.BannerAdEnabled)
		{
			G.Ads.StartCoroutine(ProcessShow(positionType, height));
		}
	}

	private IEnumerator ProcessShow(BannerAdPositionType positionType = BannerAdPositionType.Default, int height = -1)
	{
		if (BuildSettings.Build == BuildType.Test)
		{
			Debug.Log("ASNDLK2nklsad: StartShow()");
		}
		if (!IsEnabled)
		{
			yield break;
		}
		AdPosition targetAdPosition = GetAdPosition(positionType);
		// A banner already showing at the same position is left alone. A different position forces
		// a full rebuild.
		if (_isShowing && _bannerShowingPosition == targetAdPosition)
		{
			yield break;
		}
		_isShowing = true;
		// Clearing Loading stops Load's guard from skipping the new request.
		if (State == AdState.Showing || State == AdState.Loading)
		{
			State = AdState.Initialized;
		}
		if (_bannerAdObject != null)
		{
			_bannerAdObject.Hide();
			_bannerAdObject.Destroy();
		}
		Load(positionType, height);
		// Waits until a load callback, Hide or ForceHide moves State off Loading.
		while (State == AdState.Loading)
		{
			yield return null;
		}
		if (State != AdState.FailedToLoad)
		{
			if (BuildSettings.Build == BuildType.Test)
			{
				Debug.Log("ASNDLK2nklsad: Show()");
			}
			// A Hide during loading cleared the flag, so the freshly loaded view is discarded.
			if (!_isShowing)
			{
				_bannerAdObject.Destroy();
				State = AdState.Hide;
			}
			else
			{
				_bannerAdObject.Show();
				_bannerShowingPosition = targetAdPosition;
				State = AdState.Showing;
			}
		}
		else
		{
			// Clearing the flag after a failed load lets the next Show retry.
			_isShowing = false;
		}
	}

	private void Hide()
	{
		// Acts only while showing. ForceHide skips this check and destroys any existing view.
		if (!_isShowing)
		{
			return;
		}
		if (BuildSettings.Build == BuildType.Test)
		{
			Debug.Log("ASNDLK2nklsad: Hide()");
		}
		if (_bannerAdObject != null)
		{
			_bannerAdObject.Destroy();
			State = AdState.Hide;
			_isShowing = false;
		}
	}

	public void ForceHide()
	{
		if (_bannerAdObject != null)
		{
			_bannerAdObject.Destroy();
			State = AdState.Hide;
			_isShowing = false;
		}
	}

	public void Pause()
	{
		_prevEnableState = IsEnabled;
		SetEnable(isEnable: false);
	}

	public void Resume()
	{
		SetEnable(_prevEnableState);
	}
}
