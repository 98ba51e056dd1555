// Section 3: third-party SDK stubs
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
    public class AdSize { public AdSize(int width, int height) { } }
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => null; }
    }
    public class AdFailedToLoadEventArgs : EventArgs { public string Message => null; }
    public class Reward : EventArgs { }
    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public void LoadAd(AdRequest request) { }
        public void Show() { }
        public void Hide() { }
        public void Destroy() { }
    }
    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public void LoadAd(AdRequest request) { }
        public void Show() { }
    }
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance => null;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public void LoadAd(AdRequest request, string adUnitId) { }
        public void Show() { }
    }
}

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationAll }
    public class AppOptions
    {
        public string UserId;
        public AdOrientationType AdOrientation;
    }
    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }
    public class Zone
    {
        public string Identifier;
        public int Type;
        public bool Enabled;
    }
    public class InterstitialAd { public string ZoneId; }
    public static class Ads
    {
        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds) { }
        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions) { }
        public static void ShowAd(InterstitialAd ad) { }
        public static Zone GetZone(string zoneId) => null;
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<string> OnRequestInterstitialFailedWithZone;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd> OnClicked;
        public static event Action<string, bool, string, int> OnRewardGranted;
    }
}

namespace AudienceNetwork
{
    public static class AdSettings { public static void AddTestDevice(string deviceID) { } }
    public delegate void FBNativeAdDelegate();
    public delegate void FBNativeAdDidFailWithErrorDelegate(string error);
    public class NativeAd : IDisposable
    {
        public NativeAd(string placementId) { }
        public string Title => null;
        public string Subtitle => null;
        public string SocialContext => null;
        public string CallToAction => null;
        public string IconImageURL => null;
        public string CoverImageURL => null;
        public string AdChoicesImageURL => null;
        public string AdChoicesLinkURL => null;
        public FBNativeAdDelegate NativeAdDidLoad { get => null; set { } }
        public FBNativeAdDidFailWithErrorDelegate NativeAdDidFailWithError { get => null; set { } }
        public FBNativeAdDelegate NativeAdWillLogImpression { get => null; set { } }
        public FBNativeAdDelegate NativeAdDidClick { get => null; set { } }
        public void LoadAd() { }
        public bool RegisterGameObjectForImpression(MonoBehaviour gameObject, Camera camera) => false;
        public void Dispose() { }
    }
}

// Vungle: global-namespace static class (no using in CustomVungleAd.cs)
public class AdFinishedEventArgs { public bool IsCompletedView { get => false; set { } } }
public static class Vungle
{
    public static event Action<bool> adPlayableEvent;
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<string> onLogEvent;
    public static void init(string androidAppId, string iosAppId, string winAppId) { }
    public static void setLogEnable(bool enable) { }
    public static bool isAdvertAvailable() => false;
    public static void playAd(bool incentivized, string user, int orientation) { }
    public static void onPause() { }
    public static void onResume() { }
}

// WPresage (Ogury): global-namespace class with nested handler interface
public class WPresage
{
    public interface IADHandler
    {
        void OnAdAvailable();
        void OnAdNotAvailable();
        void OnAdLoaded();
        void OnAdDisplayed();
        void OnAdClosed();
        void OnAdError(int code);
    }
    public static void Initialize(string apiKey) { }
    public static void Load(IADHandler handler) { }
    public static bool CanShow() => false;
    public static void AdToServe(IADHandler handler) { }
}

namespace Tapjoy { internal class __NamespacePlaceholder { } }
namespace Facebook.Unity { internal class __NamespacePlaceholder { } }
namespace GooglePlayGames { internal class __NamespacePlaceholder { } }
namespace GooglePlayGames.BasicApi { internal class __NamespacePlaceholder { } }
namespace Mopsicus.InfiniteScroll { internal class __NamespacePlaceholder { } }
namespace VoxelBusters { internal class __NamespacePlaceholder { } }
namespace VoxelBusters.NativePlugins
{
    public enum eToastMessageLength { SHORT }
    public enum eNotificationRepeatInterval { NONE }
    public class UIHandler { public void ShowToast(string message, eToastMessageLength length) { } }
    public static class NPBinding { public static UIHandler UI => null; }
}
