using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class BuildSettings
{
    public static BuildType Build;
    public PublisherType PublisherType;
    public List<LocalizeAppName> LocalizedAppNames;
    public LocalizeAppName DefaultLocalizedAppName;
    public string PatchUrl_APPLE;
    public string PatchUrl_GOOGLE;
    public int ApkVersion_APPLE;
    public int ApkVersion_GOOGLE;
    public bool IsAdmobEnabled;
    public bool IsAdmobBannerEnabled;
    public bool IsAdColonyOnly;
    public string ShareLink;
    public string ProductName;
    public string ServerHost = "127.0.0.1";
    public int ServerPort = 7777;
}
