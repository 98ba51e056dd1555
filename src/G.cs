/*
 * Builds the app-wide managers lazily behind static getters. Each getter calls Make, which creates
 * them when the "G" object is missing: the settings, event system, platform, store, Tapjoy and
 * resource managers, plus a GameObject kept across scene loads that carries AppManager and
 * AdsManager. If that object is destroyed, the next access builds a whole new set and clears
 * m_IsInit. References taken earlier then point at the old set, and Init sets up ads again. Init
 * runs AdsManager.Init at most once per set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class G
{
    private static GameObject m_Object;
    private static bool m_IsInit;
    private static AdsManager m_Ads;
    private static AppManager m_App;
    private static AdsSettings m_AdsSettings;
    private static BuildSettings m_BuildSettings;
    private static PlatformManager m_Platform;
    private static EventSystemManager m_EventSystem;
    private static StoreManager m_Store;
    private static TapjoyManager m_TapjoyManager;
    private static ResourceManager m_ResourceManager;

    public static AdsManager Ads { get { Make(); return m_Ads; } }
    public static AdsSettings AdsSettings { get { Make(); return m_AdsSettings; } }
    public static BuildSettings BuildSettings { get { Make(); return m_BuildSettings; } }
    public static PlatformManager Platform { get { Make(); return m_Platform; } }
    public static EventSystemManager EventSystem { get { Make(); return m_EventSystem; } }
    public static AppManager App { get { Make(); return m_App; } }
    public static StoreManager Store { get { Make(); return m_Store; } }
    public static TapjoyManager TapjoyManager { get { Make(); return m_TapjoyManager; } }
    public static ResourceManager ResourceManager { get { Make(); return m_ResourceManager; } }

    public static void Init()
    {
        Make();
        if (m_IsInit)
        {
            return;
        }
        m_IsInit = true;
        m_Ads.Init();
    }

    // one object kept across scenes, made on first use (made again when the world dropped it)
    private static void Make()
    {
        // Unity's == treats a destroyed object as null, so a destroyed "G" object triggers a
        // rebuild here.
        if (m_Object != null)
        {
            return;
        }
        m_IsInit = false;
        m_BuildSettings = new BuildSettings();
        m_AdsSettings = new AdsSettings();
        m_EventSystem = new EventSystemManager();
        m_Platform = new PlatformManager();
        m_Store = new StoreManager();
        m_TapjoyManager = new TapjoyManager();
        m_ResourceManager = new ResourceManager();
        m_Object = new GameObject("G");
        // Keeps the object and its components through scene loads.
        UnityEngine.Object.DontDestroyOnLoad(m_Object);
        m_App = m_Object.AddComponent<AppManager>();
        m_Ads = m_Object.AddComponent<AdsManager>();
    }
}
