// Stand-in for the Unity engine's host (player loop): the API a host program or a test uses to drive the headless engine.
// Nothing in src/ calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        // URLs given to Application.OpenURL, in order
        public static readonly List<string> OpenedUrls = new List<string>();
        // exceptions thrown by scripts (logged and swallowed, like the engine)
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested;

        // scenes in build order: the first registered is build index 0; a name registered again keeps its index
        public static void RegisterScene(string name, Action build)
        {
            int index = Loop.SceneIndex(name);
            if (index >= 0) { Loop.s_sceneBuilders[index] = build; return; }
            Loop.s_sceneNames.Add(name);
            Loop.s_sceneBuilders.Add(build);
        }
        // Resources.Load(path) gives a fresh build of this view (kept inactive, as a prefab)
        public static void RegisterView(string path, Func<GameObject> build) => Loop.s_views[path] = build;
        public static void LoadFirstScene() => Loop.LoadNow(0, false);
        public static void Frame() => Loop.Frame();
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Loop.Frame();
        }
        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds * 60 - 0.001));
        public static void PressKey(KeyCode key) => Loop.s_keysQueued.Add(key);
        public static void Touch(float x, float y) => Loop.s_touchQueued = new Vector2(x, y);
        public static void SetPlatform(RuntimePlatform platform) => Application.s_platform = platform;
        public static void SetLanguage(SystemLanguage language) => Application.s_language = language;
        public static void SetPersistentDataPath(string path)
        {
            Application.s_persistentDataPath = path;
            PlayerPrefs.s_values = null;
        }
        public static void SetStreamingAssetsPath(string path) => Application.s_streamingAssetsPath = path;
        // runs the action at the start of the next frame (stand-in SDKs answer this way)
        public static void Later(Action action) => Loop.s_later.Add(action);
        // the app goes to the background (true) or comes back (false): OnApplicationPause on every active script
        public static void Pause(bool pause) => Loop.Pause(pause);
        public static string ActiveSceneName => SceneManagement.SceneManager.GetActiveScene().name;
        // live root objects of the loaded scenes and of DontDestroyOnLoad
        public static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Loop.s_objects)
                if (!go.m_destroyed && go.m_transform.m_parent == null) roots.Add(go);
            return roots;
        }
        // drops every object, template, pending call, input and the PlayerPrefs cache; time starts at 0;
        // platform and language back to their defaults; registered scenes, views and paths stay
        public static void Reset()
        {
            Loop.Reset();
            PlayerPrefs.s_values = null;
            OpenedUrls.Clear();
            Exceptions.Clear();
            QuitRequested = false;
            Application.s_platform = RuntimePlatform.Android;
            Application.s_language = SystemLanguage.English;
        }
    }
}
