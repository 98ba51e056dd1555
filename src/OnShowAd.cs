/*
 * Holds ad type, placement and whether the ad was filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class OnShowAd { public AdsType Type; public string Place; public bool IsFilled; }
