/*
 * Lists the ad kinds an OnShowAd event can name; FbNativeAdCoverNgui reports Native.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public enum AdsType { Banner, Native, AdChoices, AdmobInterstitial, AdmobRewardVideo, VungleInterstitial, VungleRewardAd, AdColonyInterstitial, AdColonyRewardVideo }
