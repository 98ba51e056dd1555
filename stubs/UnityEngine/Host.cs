// Stand-in for the Unity engine's host (player loop): the API a host program or a test uses to drive the headless engine.
// Nothing in src/ calls it.
using System;

namespace UnityEngine
{
    public static class Host
    {
        // scenes in build order: the first registered is build index 0
        public static void RegisterScene(string name, Action build) { }
        // Resources.Load(path) gives a fresh build of this view (kept inactive, as a prefab)
        public static void RegisterView(string path, Func<GameObject> build) { }
        public static void LoadFirstScene() { }
        public static void Frame() { }
        public static void Frames(int count) { }
        public static void Seconds(float seconds) { }
        public static void PressKey(KeyCode key) { }
        public static void Touch(float x, float y) { }
        public static void SetPlatform(RuntimePlatform platform) { }
        public static void SetLanguage(SystemLanguage language) { }
        public static void SetPersistentDataPath(string path) { }
        public static void SetStreamingAssetsPath(string path) { }
        // runs the action at the start of the next frame (stand-in SDKs answer this way)
        public static void Later(Action action) { }
        // drops every object, scene, pending call and input; time starts at 0
        public static void Reset() { }
    }
}
