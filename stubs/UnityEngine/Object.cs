// Stand-in for the Unity engine's object model: UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and the serialization attributes. Headless; the player loop is in Loop.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal string m_name;
        internal bool m_destroyed;

        public virtual string name { get => m_name; set => m_name = value; }
        public static void Destroy(Object obj) => Loop.Destroy(obj, false);
        public static void DestroyImmediate(Object obj) => Loop.Destroy(obj, true);
        public static T Instantiate<T>(T original) where T : Object => (T)Loop.Instantiate(original, null, false, true);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Loop.Instantiate(original, parent, true, worldPositionStays);
        public static Object FindObjectOfType(Type type) => Loop.FindObjectOfType(type);
        public static void DontDestroyOnLoad(Object target) => Loop.DontDestroyOnLoad(target);
        // like the engine: a destroyed object is false and equals null
        public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null) && !exists.m_destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null)) return b.m_destroyed;
            if (ReferenceEquals(b, null)) return a.m_destroyed;
            return false;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public override string name { get => m_gameObject.m_name; set => m_gameObject.m_name = value; }
        public Transform transform => m_gameObject.m_transform;
        public GameObject gameObject => m_gameObject;
        public string tag => m_gameObject.tag;
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) Loop.EnabledChanged(mb);
            }
        }
        public bool isActiveAndEnabled => m_enabled && m_gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal Loop.Info m_info;
        internal bool m_awoken, m_enableCalled, m_started, m_pendingStart;
        internal Action m_update, m_fixedUpdate;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Loop.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Loop.StopCoroutine(routine);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_template;   // part of a Resources view kept as a prefab: not in any scene
        internal int m_scene;       // on a root: build index of its scene, or Loop.DDOL
        string m_tag = "Untagged";
        int m_layer;

        public GameObject(string name) { m_name = name; Loop.NewObject(this); }
        public Transform transform => m_transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }
        /// <summary>
        /// Any int is kept as the layer in this stub, while Unity rejects a layer outside 0 to 31
        /// with an error.
        /// </summary>
        public int layer { get => m_layer; set => m_layer = value; }
        /// <summary>
        /// Any string is kept as the tag in this stub, while Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value; }
        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) Loop.ActiveChanged(this, !was);
        }
        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T t) return t;
            return default;
        }
        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T AddComponent<T>() where T : Component => (T)Loop.AddComponent(this, typeof(T));
        public void SendMessage(string methodName) => Loop.SendMessage(this, methodName);
        public static GameObject Find(string name) => Loop.Find(name);
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Vector3 m_localScale = new Vector3(1, 1, 1);
        internal Quaternion m_localRotation = new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// The parent's rotation is left out here: the world position is the parent's position plus
        /// its lossy scale times the local position, axis by axis. Unity also rotates that offset
        /// by the parent's rotation. Example: a parent at (1,0,0) with scale 2 and a local position
        /// of (1,0,0) gives (3,0,0) here, however the parent is turned.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (m_parent == null) return m_localPosition;
                Vector3 p = m_parent.position, s = m_parent.lossyScale;
                return new Vector3(p.x + s.x * m_localPosition.x, p.y + s.y * m_localPosition.y, p.z + s.z * m_localPosition.z);
            }
            set
            {
                if (m_parent == null) { m_localPosition = value; return; }
                Vector3 p = m_parent.position, s = m_parent.lossyScale;
                m_localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }
        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        /// <summary>
        /// This is only the product of the local scales up the chain. Unity also folds in
        /// rotations, so the two agree only while no ancestor is rotated.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                if (m_parent == null) return m_localScale;
                Vector3 s = m_parent.lossyScale;
                return new Vector3(s.x * m_localScale.x, s.y * m_localScale.y, s.z * m_localScale.z);
            }
        }
        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public int childCount => m_children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException in this stub, while
        /// Unity throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => m_children[index];
        // a child by name, or a path "A/B" below this transform (inactive children too)
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_children)
                    if (c.m_gameObject.m_name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            GameObject go = m_gameObject;
            bool was = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            int scene = Loop.SceneOf(go);
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = parent;
            if (parent != null) parent.m_children.Add(this);
            else go.m_scene = scene;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != go.activeInHierarchy) Loop.ActiveChanged(go, !was);
        }
        public void Rotate(Vector3 eulers) => m_localRotation = m_localRotation * Quaternion.Euler(eulers);

        static float Div(float a, float b) => b == 0 ? 0 : a / b;
    }

    public class RectTransform : Transform { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
