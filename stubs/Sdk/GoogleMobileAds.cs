// Stand-in for the Google Mobile Ads SDK (namespace GoogleMobileAds.Api): banner, interstitial and reward video.
// A request loads and fills on a later frame (unless a test sets AdRequest.FailLoads); showing raises
// opened, then rewarded (reward video) and closed on later frames. What a person would see is printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public int Width;
        public int Height;
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdRequest
    {
        // tests may set this to make every Admob request fail to load
        public static bool FailLoads;

        /// <summary>
        /// The real AdRequest.Builder also takes test devices, keywords and other targeting
        /// settings. This one only builds an empty request.
        /// </summary>
        public class Builder { public AdRequest Build() { return new AdRequest(); } }

        internal static void Answer(object sender, EventHandler<EventArgs> loaded, EventHandler<AdFailedToLoadEventArgs> failed)
        {
            Host.Later(() =>
            {
                if (FailLoads) failed?.Invoke(sender, new AdFailedToLoadEventArgs("No fill"));
                else loaded?.Invoke(sender, EventArgs.Empty);
            });
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs(string message) { Message = message; }
        public string Message { get; private set; }
    }

    /// <summary>
    /// The real Reward carries the reward's type and amount. This one carries neither, so a handler
    /// of OnAdRewarded gets no values.
    /// </summary>
    public class Reward : EventArgs { }

    public class BannerView
    {
        private readonly AdSize m_Size;
        private readonly AdPosition m_Position;

        /// <summary>
        /// The ad unit id is ignored and no id is kept. The real banner requests its ads for that
        /// unit.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_Size = adSize; m_Position = position; }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public void LoadAd(AdRequest request) { AdRequest.Answer(this, OnAdLoaded, OnAdFailedToLoad); }
        public void Show() { Console.WriteLine("[Admob] banner shown (" + m_Position + ", " + m_Size.Width + "x" + m_Size.Height + ")"); }
        public void Hide() { Console.WriteLine("[Admob] banner hidden"); }
        public void Destroy() { Console.WriteLine("[Admob] banner removed"); }
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public void LoadAd(AdRequest request) { AdRequest.Answer(this, OnAdLoaded, OnAdFailedToLoad); }
        /// <summary>
        /// Showing goes ahead even when no load has succeeded. The SDK shows nothing until an ad
        /// has loaded.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("[Admob] interstitial shown");
            Host.Later(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Host.Later(() => { Console.WriteLine("[Admob] interstitial closed"); OnAdClosed?.Invoke(this, EventArgs.Empty); });
            });
        }
        public void Destroy() { Console.WriteLine("[Admob] interstitial removed"); }
    }

    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd m_Instance = new RewardBasedVideoAd();
        public static RewardBasedVideoAd Instance { get { return m_Instance; } }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        /// <summary>
        /// The ad unit id is ignored here. The real reward video loads its ad for that unit.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId) { AdRequest.Answer(this, OnAdLoaded, OnAdFailedToLoad); }
        public void Show()
        {
            Console.WriteLine("[Admob] reward video shown");
            Host.Later(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                Host.Later(() =>
                {
                    Console.WriteLine("[Admob] reward video watched to the end, closed");
                    OnAdRewarded?.Invoke(this, new Reward());
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                });
            });
        }
    }
}
