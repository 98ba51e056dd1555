/*
 * Holds an ad type and placement name for an ad click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class OnClickAd { public AdsType Type; public string Place; }
