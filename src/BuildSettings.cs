/*
 * Per-build values read through G.BuildSettings: publisher, names, store versions and links, ad
 * switches, and the server host and port that Net_ST.Connect reads. Build is static and shared;
 * every other field belongs to the instance G makes. Program may overwrite ServerPort from
 * GAME_SERVER_PORT.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class BuildSettings
{
    public static BuildType Build = BuildType.Release;
    public PublisherType PublisherType = PublisherType.Pelnono;
    public string ProductName = "rocket";
    public List<LocalizeAppName> LocalizedAppNames = new List<LocalizeAppName>();
    public LocalizeAppName DefaultLocalizedAppName = new LocalizeAppName { AndroidKey = "en", AppName = "rocket" };
    public int ApkVersion_APPLE = 1;
    public int ApkVersion_GOOGLE = 1;
    public string PatchUrl_APPLE = "https://store.example/ios/rocket";
    public string PatchUrl_GOOGLE = "https://store.example/android/rocket";
    public string ShareLink = "http://share.example/download/rocket.html";
    public bool IsAdmobEnabled = true;
    public bool IsAdmobBannerEnabled = true;
    public bool IsAdColonyOnly = false;
    public string ServerHost = "127.0.0.1";
    public int ServerPort = 7777;
}
