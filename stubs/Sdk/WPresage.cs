// Stand-in for the Ogury (Presage) SDK (global class WPresage): Load makes an ad available on a later frame;
// AdToServe shows it: displayed, then closed on later frames.
using System;
using UnityEngine;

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

    private static bool m_CanShow;

    public static void Initialize(string apiKey) { m_CanShow = false; }

    public static void Load(IADHandler handler)
    {
        Host.Later(() =>
        {
            m_CanShow = true;
            handler.OnAdAvailable();
            handler.OnAdLoaded();
        });
    }

    public static bool CanShow() { return m_CanShow; }

    public static void AdToServe(IADHandler handler)
    {
        m_CanShow = false;
        Console.WriteLine("[Ogury] ad shown");
        Host.Later(() =>
        {
            handler.OnAdDisplayed();
            Host.Later(() => { Console.WriteLine("[Ogury] ad closed"); handler.OnAdClosed(); });
        });
    }
}
