// Stand-in for the AdColony SDK (namespace AdColony): zones configured on a later frame, a request fills on a
// later frame (unless a test sets Ads.FailLoads), showing raises opened, then reward (for a request made with
// AdOptions, the reward zone's way) and closed on later frames. What a person would see is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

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

    public class InterstitialAd
    {
        public string ZoneId;
        internal bool IsRewarded;
    }

    public static class Ads
    {
        // tests may set this to make every AdColony request fail to load
        public static bool FailLoads;

        private static readonly List<string> m_ZoneIds = new List<string>();

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            // a new configuration starts a new SDK session
            OnConfigurationCompleted = null; OnRequestInterstitial = null; OnRequestInterstitialFailedWithZone = null;
            OnOpened = null; OnClosed = null; OnExpiring = null; OnClicked = null; OnRewardGranted = null;
            m_ZoneIds.Clear();
            m_ZoneIds.AddRange(zoneIds);
            Host.Later(() =>
            {
                List<Zone> _zones = new List<Zone>();
                foreach (string _id in m_ZoneIds) _zones.Add(GetZone(_id));
                OnConfigurationCompleted?.Invoke(_zones);
            });
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            Host.Later(() =>
            {
                if (FailLoads || !m_ZoneIds.Contains(zoneId)) OnRequestInterstitialFailedWithZone?.Invoke(zoneId);
                else OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId, IsRewarded = adOptions != null });
            });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Console.WriteLine("[AdColony] ad shown, zone " + ad.ZoneId);
            Host.Later(() =>
            {
                OnOpened?.Invoke(ad);
                Host.Later(() =>
                {
                    Console.WriteLine("[AdColony] ad watched to the end, closed");
                    if (ad.IsRewarded) OnRewardGranted?.Invoke(ad.ZoneId, true, "reward", 1);
                    OnClosed?.Invoke(ad);
                });
            });
        }

        public static Zone GetZone(string zoneId)
        {
            return new Zone { Identifier = zoneId, Type = 0, Enabled = m_ZoneIds.Contains(zoneId) };
        }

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
