using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class G
{
    public static void Init() { }
    public static AdsManager Ads;
    public static AdsSettings AdsSettings;
    public static BuildSettings BuildSettings;
    public static PlatformManager Platform;
    public static EventSystemManager EventSystem;
    public static AppManager App;
    public static StoreManager Store;
    public static TapjoyManager TapjoyManager;
    public static ResourceManager ResourceManager;
}
