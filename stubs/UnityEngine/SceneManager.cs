// Stand-in for the Unity engine's scene manager and Resources: scenes are builders registered by the host
// (Host.RegisterScene), Resources views are builders registered with Host.RegisterView, kept as inactive templates.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        internal Scene(int index) { buildIndex = index; }
        public int buildIndex { get; }
        public string name => buildIndex >= 0 && buildIndex < Loop.s_sceneNames.Count ? Loop.s_sceneNames[buildIndex] : null;
    }
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Loop.LoadScene(Index(sceneName));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Loop.LoadSceneAsync(Index(sceneName), mode == LoadSceneMode.Additive);
        public static Scene GetActiveScene() => new Scene(Loop.s_activeScene);

        static int Index(string sceneName)
        {
            int index = Loop.SceneIndex(sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return index;
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject root = Loop.Template(path);
            if (root == null) return null;
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return root;
            return root.GetComponent(systemTypeInstance);
        }
    }
}

namespace UnityEngine.EventSystems
{
    // Only `using UnityEngine.EventSystems;` (Amazing_STM.cs:3); no type from it is used.
    internal class __NamespacePlaceholder { }
}
