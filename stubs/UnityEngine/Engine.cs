// Section 1: UnityEngine stubs (compile-only, inferred from usage)
using System;
using System.Collections;
namespace UnityEngine
{
    public class Object
    {
        public string name { get => null; set { } }
        public static void Destroy(Object obj) { }
        public static void DestroyImmediate(Object obj) { }
        public static T Instantiate<T>(T original) where T : Object => null;
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => null;
        public static Object FindObjectOfType(Type type) => null;
        public static void DontDestroyOnLoad(Object target) { }
        public static implicit operator bool(Object exists) => false;
    }
    public class Component : Object
    {
        public Transform transform => null;
        public GameObject gameObject => null;
        public string tag { get => null; set { } }
        public T GetComponent<T>() => default;
        public void SendMessage(string methodName) { }
    }
    public class Behaviour : Component
    {
        public bool enabled { get => false; set { } }
        public bool isActiveAndEnabled => false;
    }
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => null;
        public void StopCoroutine(Coroutine routine) { }
    }
    public sealed class GameObject : Object
    {
        public GameObject() { }
        public GameObject(string name) { }
        public Transform transform => null;
        public GameObject gameObject => null;
        public bool activeSelf => false;
        public int layer { get => 0; set { } }
        public string tag { get => null; set { } }
        public void SetActive(bool value) { }
        public T GetComponent<T>() => default;
        public T AddComponent<T>() where T : Component => null;
        public static GameObject Find(string name) => null;
    }
    public class Transform : Component
    {
        public Vector3 position { get => default; set { } }
        public Vector3 localPosition { get => default; set { } }
        public Vector3 localScale { get => default; set { } }
        public Quaternion rotation { get => default; set { } }
        public Quaternion localRotation { get => default; set { } }
        public Transform parent { get => null; set { } }
        public int childCount => 0;
        public Transform GetChild(int index) => null;
        public Transform Find(string n) => null;
        public void SetParent(Transform parent) { }
        public void SetParent(Transform parent, bool worldPositionStays) { }
        public void Rotate(Vector3 eulers) { }
    }
    public class RectTransform : Transform { }
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public static Vector2 operator *(Vector2 a, float d) => default;
        public static implicit operator Vector3(Vector2 v) => default;
        public static implicit operator Vector2(Vector3 v) => default;
    }
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 one => default;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => default;
        public static Vector3 operator *(Vector3 a, float d) => default;
        public static Vector3 operator /(Vector3 a, float d) => default;
    }
    public struct Vector4
    {
        public Vector4(float x, float y, float z, float w) { }
    }
    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => default;
        public Vector3 eulerAngles { get => default; set { } }
    }
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => default;
        public static Color black => default;
        public static Color clear => default;
        public static Color green => default;
        public static implicit operator Color(Vector4 v) => default;
    }
    public static class Mathf
    {
        public static int FloorToInt(float f) => 0;
        public static int RoundToInt(float f) => 0;
        public static float Abs(float f) => 0;
        public static float PingPong(float t, float length) => 0;
    }
    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => 0;
        public static float Range(float minInclusive, float maxInclusive) => 0;
        public static Vector2 insideUnitCircle => default;
    }
    public static class Time
    {
        public static float deltaTime => 0;
        public static float fixedDeltaTime => 0;
        public static float fixedTime => 0;
        public static float time => 0;
        public static float realtimeSinceStartup => 0;
        public static float timeScale { get => 0; set { } }
    }
    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static void Log(object message) { }
        public static void LogWarning(object message) { }
        public static void LogError(object message) { }
    }
    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable }
    public enum SystemLanguage { Korean }
    public static class Application
    {
        public static RuntimePlatform platform => default;
        public static bool isEditor => false;
        public static string streamingAssetsPath => null;
        public static NetworkReachability internetReachability => default;
        public static SystemLanguage systemLanguage => default;
        public static int targetFrameRate { get => 0; set { } }
        public static AsyncOperation LoadLevelAsync(int index) => null;
        public static void OpenURL(string url) { }
        public static void Quit() { }
    }
    public static class Screen
    {
        public static int width => 0;
        public static int height => 0;
        public static float dpi => 0;
        public static int sleepTimeout { get => 0; set { } }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class QualitySettings { public static int vSyncCount { get => 0; set { } } }
    public enum KeyCode { Escape, LeftArrow, RightArrow }
    public enum TouchPhase { Began }
    public struct Touch
    {
        public TouchPhase phase => default;
        public Vector2 position => default;
    }
    public static class Input
    {
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
    }
    public class Camera : Behaviour { public float orthographicSize { get => 0; set { } } }
    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public bool loop { get => false; set { } }
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }
    public enum RigidbodyType2D { Dynamic, Kinematic }
    public enum ForceMode2D { Impulse }
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get => default; set { } }
        public float gravityScale { get => 0; set { } }
        public Vector2 velocity { get => default; set { } }
        public void AddForce(Vector2 force, ForceMode2D mode) { }
    }
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get => false; set { } }
        public Vector2 offset { get => default; set { } }
    }
    public class CircleCollider2D : Collider2D { public float radius { get => 0; set { } } }
    public class CapsuleCollider2D : Collider2D { public Vector2 size { get => default; set { } } }
    public class Collision2D { public GameObject gameObject => null; }
    public class SpriteRenderer : Component { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public enum TextureFormat { ARGB32 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }
        public bool LoadImage(byte[] data) => false;
        public byte[] EncodeToPNG() => null;
    }
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => null;
        public static Object Load(string path, Type systemTypeInstance) => null;
    }
    public static class PlayerPrefs
    {
        public static int GetInt(string key) => 0;
        public static int GetInt(string key, int defaultValue) => 0;
        public static void SetInt(string key, int value) { }
        public static string GetString(string key) => null;
        public static string GetString(string key, string defaultValue) => null;
        public static void SetString(string key, string value) { }
        public static bool HasKey(string key) => false;
    }
    public static class JsonUtility
    {
        public static string ToJson(object obj) => null;
        public static string ToJson(object obj, bool prettyPrint) => null;
        public static T FromJson<T>(string json) => default;
    }
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => null;
        public static string deviceModel => null;
        public static string operatingSystem => null;
    }
    public static class LayerMask { public static int NameToLayer(string layerName) => 0; }
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { public WaitForSeconds(float seconds) { } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation { get => false; set { } }
        public float progress => 0;
    }
    public class WWW : IDisposable
    {
        public WWW(string url) { }
        public bool isDone => false;
        public string text => null;
        public string error => null;
        public Texture2D texture => null;
        public AudioClip GetAudioClip() => null;
        public static string EscapeURL(string s) => null;
        public static string UnEscapeURL(string s) => null;
        public void Dispose() { }
    }
    public enum FullScreenMovieControlMode { Hidden }
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => false;
    }
    public class GUITexture : Behaviour { }
    public sealed class CanvasGroup : Behaviour { public float alpha { get => 0; set { } } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
namespace UnityEngine.UI
{
    public class Slider : UnityEngine.Behaviour { public float value { get => 0; set { } } }
    public class Image : UnityEngine.Behaviour { public UnityEngine.Color color { get => default; set { } } }
    public class Text : UnityEngine.Behaviour { }
}
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene { public int buildIndex => 0; }
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => null;
        public static Scene GetActiveScene() => default;
    }
}
namespace UnityEngine.EventSystems
{
    // Only `using UnityEngine.EventSystems;` (Amazing_STM.cs:3); no type from it is used.
    internal class __NamespacePlaceholder { }
}
