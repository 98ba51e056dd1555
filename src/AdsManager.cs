using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public CustomBannerAd BannerAd;
    public BaseInterstitialAd InterstitialAd;
    public BaseRewardAd RewardAd;
    public CustomFbNativeAd FbNativeAd;
    public CustomAdColonyAd AdColonyAd;
    public bool BannerAdEnabled;
}
