/*
 * Holds the ad network ids for each platform, the banner position, and the native ad cache count
 * and refresh interval, each with a default. G makes one per G object and exposes it as
 * G.AdsSettings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AdsSettings
{
    public BannerAdPositionType BannerAdPositionType = BannerAdPositionType.Bottom;
    public string AndroidAdmobBannerAdId = "admob-banner";
    public string AndroidAdmobInterstitialsAdId = "admob-interstitial";
    public string AndroidAdmobRewardAdId = "admob-reward";
    public string IosAdmobRewardAdId = "admob-reward-ios";
    public string AndroidVungleId = "vungle-app";
    public string IosVungleId = "vungle-app-ios";
    public string OguryApiKey = "ogury-key";
    public string AndroidAdColonyAppId = "adcolony-app";
    public string AndroidAdColonyInterstitialId = "adcolony-interstitial";
    public string AndroidAdColonyRewardId = "adcolony-reward";
    public string AndroidFacebookNativeAdPlacementId = "fb-native";
    public int FacebookNativeAdCacheCount = 1;
    public float FacebookNativeAdMaximumRefreshInterval = 60f;
}
