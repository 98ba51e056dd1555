// Stand-in for the Vungle SDK (global static class Vungle): after init an ad is cached on a later frame
// (none while a test sets Vungle.FailLoads); playAd raises started, then finished (watched to the end) on
// later frames. What a person would see is printed.
using System;
using UnityEngine;

public class AdFinishedEventArgs { public bool IsCompletedView { get; set; } }

public static class Vungle
{
    // tests may set this to make Vungle have no ad to play
    public static bool FailLoads;

    private static bool m_IsCached;

    public static event Action<bool> adPlayableEvent;
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<string> onLogEvent;

    public static void init(string androidAppId, string iosAppId, string winAppId)
    {
        // a new init starts a new SDK session
        adPlayableEvent = null; onAdStartedEvent = null; onAdFinishedEvent = null; onLogEvent = null;
        m_IsCached = false;
        Host.Later(() => { m_IsCached = true; adPlayableEvent?.Invoke(isAdvertAvailable()); });
    }

    public static void setLogEnable(bool enable) { }

    public static bool isAdvertAvailable() { return m_IsCached && !FailLoads; }

    public static void playAd(bool incentivized, string user, int orientation)
    {
        Console.WriteLine("[Vungle] ad shown");
        Host.Later(() =>
        {
            onAdStartedEvent?.Invoke();
            Host.Later(() =>
            {
                Console.WriteLine("[Vungle] ad watched to the end, closed");
                onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true });
            });
        });
    }

    public static void onPause() { Console.WriteLine("[Vungle] paused"); }
    public static void onResume() { Console.WriteLine("[Vungle] resumed"); }
}
