// Stand-in for the Unity engine's yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation);
// Loop.cs resumes the coroutines that wait on them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> m_waiters = new List<Coroutine>();
        internal object m_wait;
        internal int m_waitFrame;
        internal float m_until;
        internal bool m_done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        internal int m_scene;
        internal bool m_additive, m_isDone;
        internal float m_progress;

        public bool allowSceneActivation { get; set; } = true;
        public float progress => m_progress;
        public bool isDone => m_isDone;
    }
}
