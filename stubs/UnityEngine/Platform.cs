// Stand-in for the Unity engine's platform services: Time, Input, Screen, Debug, Application, SystemInfo,
// QualitySettings, SleepTimeout, LayerMask, Handheld. Values come from the host (Host.cs).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Loop.s_inFixed ? Loop.FIXED : Loop.s_deltaTime;
        public static float fixedDeltaTime => Loop.FIXED;
        public static float fixedTime => Loop.s_fixedTime;
        public static float time => Loop.s_time;
        public static float realtimeSinceStartup => Loop.s_realtime;
        public static float timeScale { get => Loop.s_timeScale; set => Loop.s_timeScale = value; }
    }
    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.Error.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.Error.WriteLine("[Warning] " + (message ?? "Null"));
        public static void LogError(object message) => Console.Error.WriteLine("[Error] " + (message ?? "Null"));
    }
    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Korean, English }
    public static class Application
    {
        internal static RuntimePlatform s_platform = RuntimePlatform.Android;
        internal static SystemLanguage s_language = SystemLanguage.English;
        internal static string s_persistentDataPath = Path.Combine(Path.GetTempPath(), "headless-unity", "persistent");
        internal static string s_streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static RuntimePlatform platform => s_platform;
        public static bool isEditor => false;
        public static string persistentDataPath => s_persistentDataPath;
        public static string streamingAssetsPath => s_streamingAssetsPath;
        /// <summary>
        /// This always reports a local network connection, whatever the host's network is, while
        /// Unity reports the device's actual reachability.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage => s_language;
        public static int targetFrameRate { get; set; } = -1;
        public static AsyncOperation LoadLevelAsync(int index) => Loop.LoadSceneAsync(index, false);
        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
            Host.OpenedUrls.Add(url);
        }
        public static void Quit()
        {
            Console.WriteLine("[Quit]");
            Host.QuitRequested = true;
        }
    }
    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
        public static float dpi => 320;
        public static int sleepTimeout { get; set; } = -2;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "headless-device-0001";
        public static string deviceModel => "Headless Device";
        public static string operatingSystem => Application.platform == RuntimePlatform.IPhonePlayer ? "iOS 12.0 (headless)" : "Android OS 9 / API-28 (headless)";
    }
    public static class LayerMask
    {
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : layerName == "UI" ? 5 : -1;
    }
    public enum KeyCode { Escape, LeftArrow, RightArrow }
    public enum TouchPhase { Began }
    public struct Touch
    {
        internal Touch(Vector2 point) { position = point; }
        /// <summary>
        /// Every touch in this stub reports Began. In Unity a touch moves on to Moved, Stationary,
        /// Ended and other phases over its lifetime.
        /// </summary>
        public TouchPhase phase => TouchPhase.Began;
        public Vector2 position { get; }
    }
    // keys and touches given by the host hold for one frame
    public static class Input
    {
        public static int touchCount => Loop.s_touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index != 0 || !Loop.s_touch.HasValue) throw new ArgumentException("Index out of bounds.");
            return new Touch(Loop.s_touch.Value);
        }
        /// <summary>
        /// GetKey reads the same set as GetKeyDown, so it is true only in the frame the host gives
        /// the key. Unity keeps it true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => Loop.s_keysDown.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Loop.s_keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Loop.s_keysUp.Contains(key);
    }
    public enum FullScreenMovieControlMode { Hidden }
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("[Movie] " + path);
            return true;
        }
    }
}
