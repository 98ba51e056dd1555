using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AdsSettings
{
    public BannerAdPositionType BannerAdPositionType;
    public string AndroidAdmobBannerAdId;
    public string AndroidAdmobInterstitialsAdId;
    public string AndroidAdmobRewardAdId;
    public string IosAdmobRewardAdId;
    public string AndroidVungleId;
    public string IosVungleId;
    public string OguryApiKey;
    public string AndroidAdColonyAppId;
    public string AndroidAdColonyInterstitialId;
    public string AndroidAdColonyRewardId;
    public string AndroidFacebookNativeAdPlacementId;
    public int FacebookNativeAdCacheCount;
    public float FacebookNativeAdMaximumRefreshInterval;
}
