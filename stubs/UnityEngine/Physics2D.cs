// Stand-in for the Unity engine's 2D physics, plain: Dynamic bodies fall with gravity and move by their velocity;
// colliders are world-space boxes; overlaps that start or end send OnTriggerEnter2D/Exit2D or
// OnCollisionEnter2D/Exit2D to both objects. No push-back, no rotation.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }
    public enum ForceMode2D { Impulse }
    public class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D m_bodyType;
        [SerializeField] internal float m_gravityScale = 1;
        [SerializeField] internal float m_mass = 1;
        internal Vector2 m_velocity;

        public RigidbodyType2D bodyType { get => m_bodyType; set => m_bodyType = value; }
        public float gravityScale { get => m_gravityScale; set => m_gravityScale = value; }
        public Vector2 velocity { get => m_velocity; set => m_velocity = value; }
        public void AddForce(Vector2 force, ForceMode2D mode) => m_velocity = new Vector2(m_velocity.x + force.x / m_mass, m_velocity.y + force.y / m_mass);
    }
    public class Collider2D : Behaviour
    {
        [SerializeField] internal bool m_isTrigger;
        [SerializeField] Vector2 m_offset;

        public bool isTrigger { get => m_isTrigger; set => m_isTrigger = value; }
        public Vector2 offset { get => m_offset; set => m_offset = value; }
        internal virtual Vector2 Size => default;
    }
    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_size = new Vector2(1, 1);

        public Vector2 size { get => m_size; set => m_size = value; }
        internal override Vector2 Size => m_size;
    }
    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_radius = 0.5f;

        public float radius { get => m_radius; set => m_radius = value; }
        /// <summary>
        /// A circle is handled as its bounding square, with a side of 2 × radius. So objects that
        /// meet only near the square's corners collide here but not in Unity.
        /// </summary>
        internal override Vector2 Size => new Vector2(m_radius * 2, m_radius * 2);
    }
    public class CapsuleCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_size = new Vector2(0.5f, 1);

        public Vector2 size { get => m_size; set => m_size = value; }
        /// <summary>
        /// A capsule is handled as a box of its full size, with the rounded ends counted as square.
        /// </summary>
        internal override Vector2 Size => m_size;
    }
    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    internal static class Physics2D
    {
        const float GRAVITY = -9.81f;
        static readonly List<Rigidbody2D> s_bodies = new List<Rigidbody2D>();
        static readonly List<Collider2D> s_colliders = new List<Collider2D>();
        static readonly HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Register(Component c)
        {
            if (c is Rigidbody2D body) s_bodies.Add(body);
            else if (c is Collider2D col) s_colliders.Add(col);
        }

        internal static void Compact()
        {
            s_bodies.RemoveAll(b => b.m_destroyed);
            s_colliders.RemoveAll(c => c.m_destroyed);
        }

        internal static void Reset()
        {
            s_bodies.Clear();
            s_colliders.Clear();
            s_contacts.Clear();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D b in s_bodies)
            {
                if (b.m_destroyed || !b.m_gameObject.activeInHierarchy) continue;
                Vector2 v = b.m_velocity;
                if (b.bodyType == RigidbodyType2D.Dynamic) v.y += GRAVITY * b.m_gravityScale * dt;
                b.m_velocity = v;
                if (v.x == 0 && v.y == 0) continue;
                Transform t = b.transform;
                Vector3 p = t.position;
                t.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
            }

            // live colliders with their boxes and bodies
            var live = new List<(Collider2D col, float x0, float y0, float x1, float y1, Rigidbody2D body)>();
            foreach (Collider2D c in s_colliders)
            {
                if (!Live(c)) continue;
                Transform t = c.transform;
                Vector3 p = t.position, s = t.lossyScale;
                Vector2 size = c.Size, off = c.offset;
                // The object's rotation is ignored: the offset is only scaled and the box stays
                // axis-aligned. Unity's colliders turn with the transform.
                float cx = p.x + off.x * s.x, cy = p.y + off.y * s.y;
                float hx = System.Math.Abs(size.x * s.x) / 2, hy = System.Math.Abs(size.y * s.y) / 2;
                live.Add((c, cx - hx, cy - hy, cx + hx, cy + hy, BodyOf(t)));
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>(), left = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                var a = live[i];
                for (int j = i + 1; j < live.Count; j++)
                {
                    var b = live[j];
                    // Two Kinematic bodies with solid colliders still send OnCollisionEnter2D
                    // here, while Unity by default reports no contact between them.
                    if (a.body == null && b.body == null || a.body == b.body || a.col.m_gameObject == b.col.m_gameObject) continue;
                    if (a.x0 >= b.x1 || b.x0 >= a.x1 || a.y0 >= b.y1 || b.y0 >= a.y1) continue;
                    (Collider2D, Collider2D) pair = Key(a.col, b.col);
                    now.Add(pair);
                    if (!s_contacts.Contains(pair)) entered.Add(pair);
                }
            }
            foreach ((Collider2D, Collider2D) pair in s_contacts)
                if (!now.Contains(pair)) left.Add(pair);
            s_contacts.Clear();
            s_contacts.UnionWith(now);
            foreach ((Collider2D a, Collider2D b) in left) Send(a, b, false);
            foreach ((Collider2D a, Collider2D b) in entered) Send(a, b, true);
        }

        static bool Live(Collider2D c) => !c.m_destroyed && c.m_enabled && c.m_gameObject.activeInHierarchy;

        static Rigidbody2D BodyOf(Transform t)
        {
            for (; t != null; t = t.m_parent)
            {
                Rigidbody2D b = t.m_gameObject.GetComponent<Rigidbody2D>();
                if (b != null && !b.m_destroyed) return b;
            }
            return null;
        }

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) =>
            a.GetHashCode() <= b.GetHashCode() ? (a, b) : (b, a);

        static void Send(Collider2D a, Collider2D b, bool enter)
        {
            bool trigger = a.m_isTrigger || b.m_isTrigger;
            Tell(a, b, trigger, enter);
            Tell(b, a, trigger, enter);
        }

        // the message to every script of the collider's object (disabled scripts too, like the engine)
        static void Tell(Collider2D self, Collider2D other, bool trigger, bool enter)
        {
            GameObject go = self.m_gameObject;
            if (go.m_destroyed || !go.activeInHierarchy) return;
            object arg = trigger ? other : (object)new Collision2D(other);
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed || !mb.m_awoken) continue;
                Loop.Info info = mb.m_info;
                Loop.Call(mb, trigger ? (enter ? info.TriggerEnter : info.TriggerExit) : (enter ? info.CollisionEnter : info.CollisionExit), arg);
            }
        }
    }
}
