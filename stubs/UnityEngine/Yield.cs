// Stand-in for the Unity engine's yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame) and AsyncOperation;
// Loop.cs resumes the coroutines that wait on them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> m_waiters = new List<Coroutine>();
        internal object m_wait;
        internal int m_waitFrame;
        internal float m_until;
        internal bool m_done;
    }
    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame { }
    public class AsyncOperation
    {
        internal int m_scene;
        internal bool m_additive;
        internal float m_progress;

        public bool allowSceneActivation { get; set; } = true;
        public float progress => m_progress;
    }
}
