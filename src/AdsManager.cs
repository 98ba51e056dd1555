/*
 * Chooses the interstitial and reward ad classes from G.BuildSettings in Init, then initializes
 * them together with the other ad objects and the banner. It also passes application pause and
 * resume on to the banner and the Vungle ad. InterstitialAd and RewardAd stay null until Init
 * runs, which G.Init does once per G object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public CustomBannerAd BannerAd = new CustomBannerAd();
    public BaseInterstitialAd InterstitialAd;
    public BaseRewardAd RewardAd;
    public CustomFbNativeAd FbNativeAd = new CustomFbNativeAd();
    public CustomAdColonyAd AdColonyAd = new CustomAdColonyAd();
    public CustomVungleAd VungleAd = new CustomVungleAd();
    public CustomOguryAd OguryAd = new CustomOguryAd();
    public CustomUnityAds UnityAds = new CustomUnityAds();
    public bool BannerAdEnabled = true;

    private bool m_IsPaused;

    public void Init()
    {
        // Ads count as on when either flag is set. IsAdColonyOnly is checked first, so it wins
        // when both are true.
        bool _isAdsOn = G.BuildSettings.IsAdColonyOnly || G.BuildSettings.IsAdmobEnabled;
        if (G.BuildSettings.IsAdColonyOnly)
        {
            InterstitialAd = new AdColonyInterstitialAd();
        }
        else if (G.BuildSettings.IsAdmobEnabled)
        {
            InterstitialAd = new AdmobInterstitialAd();
        }
        else
        {
            InterstitialAd = new EmptyInterstitialAd();
        }

        // the Vungle publisher plays its reward video through Vungle; with ads off Vungle answers "no ad"
        if (G.BuildSettings.PublisherType == PublisherType.Linevungle || !_isAdsOn)
        {
            RewardAd = new VungleRewardAd();
        }
        else if (G.BuildSettings.IsAdColonyOnly)
        {
            RewardAd = new AdColonyRewardAd();
        }
        else
        {
            RewardAd = new AdmobRewardAd();
        }

        AdColonyAd.Init();
        VungleAd.Init();
        UnityAds.Init();
        // OguryAd is initialized only with ads on, which is why the resume branch checks
        // IsInitialized before playing it.
        if (_isAdsOn)
        {
            OguryAd.Init();
        }
        FbNativeAd.Init();
        InterstitialAd.Init();
        RewardAd.Init();
        BannerAd.Init();
        // The banner takes BannerAdEnabled as it is at Init; changing the field later has no
        // effect by itself.
        BannerAd.SetEnable(BannerAdEnabled);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Repeats are skipped so each change is forwarded once. Since m_IsPaused starts false, a
        // resume before any pause does nothing.
        if (m_IsPaused == pauseStatus)
        {
            return;
        }
        m_IsPaused = pauseStatus;
        if (pauseStatus)
        {
            BannerAd.Pause();
            VungleAd.Pause();
        }
        else
        {
            BannerAd.Resume();
            VungleAd.Resume();
            if (OguryAd.IsInitialized)
            {
                StartCoroutine(OguryAd.ProcessPlay("resume", null));
            }
        }
    }
}
