// Stand-in for the Unity engine's built-in components that hold state only (no rendering, no sound):
// Camera, AudioSource/AudioClip, SpriteRenderer, Sprite, CanvasGroup, GUITexture, and UnityEngine.UI's Slider, Image, Text.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_orthographicSize = 5;

        public float orthographicSize { get => m_orthographicSize; set => m_orthographicSize = value; }
    }
    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        [SerializeField] bool m_loop;
        // play on awake (the engine's default): a source plays from its start and again when enabled; disabled, it stops
        bool m_playing = true;

        public bool loop { get => m_loop; set => m_loop = value; }
        public bool isPlaying => m_playing && isActiveAndEnabled;
        public new bool enabled { get => base.enabled; set { if (value != base.enabled) m_playing = value; base.enabled = value; } }
        public void Play() => m_playing = true;
        public void Stop() => m_playing = false;
        // nothing is heard: each one-shot sound is counted here
        public int oneShotCount { get; private set; }
        public void PlayOneShot(AudioClip clip) => ++oneShotCount;
    }
    public class SpriteRenderer : Component { }
    public class Sprite : Object { }
    public class GUITexture : Behaviour { }
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_alpha = 1;

        public float alpha { get => m_alpha; set => m_alpha = value < 0 ? 0 : value > 1 ? 1 : value; }
    }
}

namespace UnityEngine.UI
{
    public class Slider : UnityEngine.Behaviour
    {
        [UnityEngine.SerializeField] float m_value;

        public float maxValue = 1;
        public float value { get => m_value; set => m_value = value < 0 ? 0 : value > maxValue ? maxValue : value; }
    }
    public class Image : UnityEngine.Behaviour
    {
        [UnityEngine.SerializeField] UnityEngine.Color m_color = UnityEngine.Color.white;

        public UnityEngine.Color color { get => m_color; set => m_color = value; }
    }
    public class Text : UnityEngine.Behaviour { }
}
