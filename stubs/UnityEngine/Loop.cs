// Stand-in for the Unity engine's player loop: object registry, lifecycle messages (Awake, OnEnable, Start,
// FixedUpdate, Update, OnDestroy), coroutines, Destroy, Instantiate, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Loop
    {
        // the messages of one script type, looked up once
        internal sealed class Info
        {
            /// <summary>
            /// Only these messages are looked up, so the stub never calls OnDisable or LateUpdate
            /// on any script, unlike Unity, which sends OnDisable when a script is disabled,
            /// deactivated or destroyed, and calls LateUpdate after every Update pass.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, OnDestroy;
            public MethodInfo TriggerEnter, TriggerExit, CollisionEnter, CollisionExit, Pause;
        }

        const BindingFlags DECLARED = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, Info> s_infos = new Dictionary<Type, Info>();
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, bool), FieldInfo[]> s_fields = new Dictionary<(Type, bool), FieldInfo[]>();

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_pendingAwake = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        internal static readonly List<Action> s_later = new List<Action>();
        static bool s_dirty;
        static int s_defer;          // > 0: new scripts wait for Awake until the build ends
        static int s_templateDepth;  // > 0: new objects are prefab templates

        // time
        internal static int s_frame;
        internal static float s_time, s_deltaTime, s_fixedTime, s_realtime, s_timeScale = 1;
        internal static bool s_inFixed;
        /// <summary>
        /// Each frame advances unscaled time by exactly FRAME (1/60 s) and game time by FRAME times
        /// s_timeScale, whereas Unity measures the real duration of each frame; the 0.02 s fixed
        /// step matches Unity's default fixedDeltaTime.
        /// </summary>
        internal const float FRAME = 1f / 60f, FIXED = 0.02f;

        // input
        internal static readonly HashSet<KeyCode> s_keysQueued = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>(), s_keysUp = new HashSet<KeyCode>();
        internal static Vector2? s_touchQueued, s_touch;

        // scenes and views
        internal static readonly List<string> s_sceneNames = new List<string>();
        internal static readonly List<Action> s_sceneBuilders = new List<Action>();
        internal static readonly Dictionary<string, Func<GameObject>> s_views = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_templates = new Dictionary<string, GameObject>();
        internal const int DDOL = -2;   // the scene of DontDestroyOnLoad roots (-1: made while no scene was loaded)
        internal static int s_activeScene = -1;
        static int s_buildScene = -1, s_loadScene = -1;
        static readonly List<AsyncOperation> s_asyncOps = new List<AsyncOperation>();

        internal static Info InfoOf(Type t)
        {
            if (s_infos.TryGetValue(t, out Info info)) return info;
            info = new Info
            {
                Awake = Method(t, "Awake"), OnEnable = Method(t, "OnEnable"), Start = Method(t, "Start"),
                Update = Method(t, "Update"), FixedUpdate = Method(t, "FixedUpdate"), OnDestroy = Method(t, "OnDestroy"),
                TriggerEnter = Method(t, "OnTriggerEnter2D"), TriggerExit = Method(t, "OnTriggerExit2D"),
                CollisionEnter = Method(t, "OnCollisionEnter2D"), CollisionExit = Method(t, "OnCollisionExit2D"),
                Pause = Method(t, "OnApplicationPause"),
            };
            s_infos[t] = info;
            return info;
        }

        // the most derived method of that name declared below MonoBehaviour (private ones too)
        internal static MethodInfo Method(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(DECLARED))
                    if (m.Name == name && !m.IsGenericMethodDefinition) return m;
            return null;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Host.Exceptions.Add(e);
            Console.Error.WriteLine("[Exception] " + e);
        }

        internal static object Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (Exception e) { Report(e); return null; }
        }

        static Action Bind(MonoBehaviour b, MethodInfo m)
        {
            if (m == null) return null;
            if (m.ReturnType == typeof(void) && m.GetParameters().Length == 0) return (Action)m.CreateDelegate(typeof(Action), b);
            return () => Call(b, m);
        }

        // ---------- objects ----------

        internal static void NewObject(GameObject go)
        {
            go.m_template = s_templateDepth > 0;
            go.m_scene = s_buildScene >= 0 ? s_buildScene : s_activeScene;
            Transform t = new Transform();
            t.m_gameObject = go;
            go.m_transform = t;
            go.m_components.Add(t);
            if (!go.m_template) s_objects.Add(go);
        }

        internal static int SceneOf(GameObject go)
        {
            Transform t = go.m_transform;
            while (t.m_parent != null) t = t.m_parent;
            return t.m_gameObject.m_scene;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            return c;
        }

        static void Attach(GameObject go, Component c)
        {
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (go.m_template) return;
            Physics2D.Register(c);
            if (c is MonoBehaviour b)
            {
                b.m_info = InfoOf(b.GetType());
                b.m_update = Bind(b, b.m_info.Update);
                b.m_fixedUpdate = Bind(b, b.m_info.FixedUpdate);
                s_behaviours.Add(b);
                if (s_defer > 0) s_pendingAwake.Add(b);
                else if (go.activeInHierarchy) Activate(b);
            }
        }

        // Awake (once) and OnEnable of a script whose object is active
        static void Activate(MonoBehaviour b)
        {
            if (!b.m_awoken)
            {
                if (s_defer > 0) { s_pendingAwake.Add(b); return; }
                b.m_awoken = true;
                Call(b, b.m_info.Awake);
            }
            if (b.m_destroyed || !b.m_enabled || b.m_enableCalled || !b.m_gameObject.activeInHierarchy) return;
            b.m_enableCalled = true;
            Call(b, b.m_info.OnEnable);
            if (!b.m_started && !b.m_pendingStart)
            {
                b.m_pendingStart = true;
                s_pendingStart.Add(b);
            }
        }

        /// <summary>
        /// Only the flag is cleared and no OnDisable is sent. In Unity, the script would receive
        /// OnDisable at this point.
        /// </summary>
        static void Deactivate(MonoBehaviour b) => b.m_enableCalled = false;

        static void FlushPending()
        {
            while (s_pendingAwake.Count > 0)
            {
                MonoBehaviour[] list = s_pendingAwake.ToArray();
                s_pendingAwake.Clear();
                foreach (MonoBehaviour b in list)
                    if (!b.m_destroyed && b.m_gameObject.activeInHierarchy) Activate(b);
            }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.m_gameObject == null || b.m_gameObject.m_template || !b.m_awoken) return;
            if (b.m_enabled) { if (b.m_gameObject.activeInHierarchy) Activate(b); }
            else Deactivate(b);
        }

        // the object's activeInHierarchy changed: tell the scripts below it that follow it
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.m_template) return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.m_destroyed) continue;
                if (active) Activate(b);
                else { Deactivate(b); StopAllCoroutines(b); }
            }
            foreach (Transform t in Children(go))
                if (t.m_gameObject.m_activeSelf) ActiveChanged(t.m_gameObject, active);
        }

        static Transform[] Children(GameObject go) => go.m_transform.m_children.ToArray();

        internal static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            string last = parts[parts.Length - 1];
            foreach (GameObject go in s_objects)
            {
                if (go.m_destroyed || go.m_name != last || !go.activeInHierarchy) continue;
                Transform t = go.m_transform.m_parent;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    ok = t != null && t.m_gameObject.m_name == parts[i];
                    if (ok) t = t.m_parent;
                }
                if (ok) return go;
            }
            return null;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in s_objects)
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
            if (go == null) return;
            Transform t = go.m_transform;
            while (t.m_parent != null) t = t.m_parent;
            t.m_gameObject.m_scene = DDOL;
        }

        internal static void SendMessage(GameObject go, string method)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.m_destroyed) continue;
                (Type, string) key = (c.GetType(), method);
                if (!s_messages.TryGetValue(key, out MethodInfo m))
                {
                    m = Method(c.GetType(), method);
                    if (m != null && m.GetParameters().Length != 0) m = null;
                    s_messages[key] = m;
                }
                // When no script on the object has a parameterless method of that name, nothing
                // happens. Unity's default SendMessage option, RequireReceiver, logs an error in
                // that case.
                Call(b, m);
            }
        }

        // ---------- destroy ----------

        internal static void Destroy(Object obj, bool now)
        {
            // Destroying a Transform returns silently here, whereas Unity refuses it and logs an
            // error.
            if (ReferenceEquals(obj, null) || obj.m_destroyed || obj is Transform) return;
            if (!(obj is GameObject) && !(obj is Component)) { obj.m_destroyed = true; return; }
            if (now) DestroyNow(obj);
            else s_destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            s_dirty = true;
            if (obj is Component c)
            {
                if (c is MonoBehaviour b) Kill(b);
                c.m_gameObject.m_components.Remove(c);
                c.m_destroyed = true;
                return;
            }
            GameObject go = (GameObject)obj;
            if (go.activeInHierarchy) ActiveChanged(go, false);
            Transform t = go.m_transform;
            if (t.m_parent != null) t.m_parent.m_children.Remove(t);
            t.m_parent = null;
            Tear(go);
        }

        static void Tear(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour b) Kill(b);
                c.m_destroyed = true;
            }
            foreach (Transform t in Children(go)) Tear(t.m_gameObject);
        }

        static void Kill(MonoBehaviour b)
        {
            Deactivate(b);
            StopAllCoroutines(b);
            if (b.m_awoken && !b.m_destroyed) Call(b, b.m_info.OnDestroy);
            b.m_destroyed = true;
        }

        // ---------- instantiate ----------

        internal static Object Instantiate(Object original, Transform parent, bool hasParent, bool stays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
            if (src == null) throw new ArgumentException("Only GameObjects and components can be instantiated here.");
            s_defer++;
            GameObject root;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            try
            {
                List<(Component, Component)> pairs = new List<(Component, Component)>();
                root = CloneTree(src, map, pairs);
                root.m_name = src.m_name + "(Clone)";
                if (src.m_template && src.m_transform.m_parent == null) root.m_activeSelf = true;
                Transform rt = root.m_transform, st = src.m_transform;
                rt.m_localPosition = st.position;
                rt.m_localRotation = st.rotation;
                foreach ((Component from, Component to) in pairs)
                {
                    if (from is Behaviour fb) ((Behaviour)to).m_enabled = fb.m_enabled;
                    foreach (FieldInfo f in FieldsOf(from.GetType(), true))
                        f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
                }
                if (hasParent) rt.SetParent(parent, stays);
            }
            finally
            {
                s_defer--;
            }
            if (s_defer == 0) FlushPending();
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(src.m_name);
            go.m_activeSelf = src.m_activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            Transform t = go.m_transform, st = src.m_transform;
            map[st] = t;
            t.m_localPosition = st.m_localPosition;
            t.m_localScale = st.m_localScale;
            t.m_localRotation = st.m_localRotation;
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = cc;
                pairs.Add((c, cc));
                Attach(go, cc);
            }
            foreach (Transform child in st.m_children)
            {
                GameObject cg = CloneTree(child.m_gameObject, map, pairs);
                cg.m_transform.m_parent = t;
                t.m_children.Add(cg.m_transform);
            }
            return go;
        }

        // the fields the engine serializes: public or [SerializeField], not readonly, not [NonSerialized]
        internal static FieldInfo[] FieldsOf(Type type, bool component)
        {
            if (s_fields.TryGetValue((type, component), out FieldInfo[] fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (component && (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component))) break;
                foreach (FieldInfo f in t.GetFields(DECLARED))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        list.Add(f);
            }
            fields = list.ToArray();
            s_fields[(type, component)] = fields;
            return fields;
        }

        // engine objects inside the clone point at their clones; arrays, lists and [Serializable] classes are copied
        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || depth > 8 || v is Delegate) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) nl.Add(CloneValue(item, map, depth + 1));
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(DECLARED))
                        if (!f.IsLiteral) f.SetValue(copy, f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                            ? f.GetValue(v) : CloneValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (b.m_destroyed || !b.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_owner = b };
            c.m_stack.Push(routine);
            b.m_coroutines.Add(c);
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.m_wait = null;
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); Finish(c); return; }
                if (c.m_done) return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner) { c.m_stack.Push(inner); continue; }
                if (y is Coroutine child)
                {
                    if (child.m_done) continue;
                    child.m_waiters.Add(c);
                    c.m_wait = child;
                    return;
                }
                c.m_wait = y;
                c.m_waitFrame = s_frame;
                if (y is WaitForSeconds w) c.m_until = s_time + w.m_seconds;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            End(c);
            foreach (Coroutine w in c.m_waiters.ToArray())
                if (!w.m_done && w.m_wait == c) Step(w);
        }

        static void End(Coroutine c)
        {
            c.m_done = true;
            c.m_owner.m_coroutines.Remove(c);
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c == null || c.m_done) return;
            End(c);
            foreach (Coroutine w in c.m_waiters)
                if (!w.m_done && w.m_wait == c) { w.m_wait = null; w.m_waitFrame = -1; }
        }

        internal static void StopAllCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in b.m_coroutines.ToArray()) StopCoroutine(c);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            int n = s_coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine c = s_coroutines[i];
                if (c.m_done) continue;
                object w = c.m_wait;
                bool go;
                if (w is WaitForEndOfFrame) go = endOfFrame;
                else if (endOfFrame || w is Coroutine) go = false;
                else if (w is WaitForSeconds) go = s_time >= c.m_until;
                else if (w is WWW www) go = www.isDone;
                else go = c.m_waitFrame < s_frame;
                if (go) Step(c);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---------- frame ----------

        internal static void Frame()
        {
            s_frame++;
            s_deltaTime = FRAME * s_timeScale;
            s_time += s_deltaTime;
            s_realtime += FRAME;

            // A key queued for a frame counts as down for that one frame and as up in the next, so
            // a held key is never reported. Unity reports the release in whichever frame the key
            // is actually let go.
            s_keysUp = s_keysDown;
            s_keysDown = new HashSet<KeyCode>(s_keysQueued);
            s_keysQueued.Clear();
            s_touch = s_touchQueued;
            s_touchQueued = null;

            Action[] later = s_later.ToArray();
            s_later.Clear();
            foreach (Action a in later)
            {
                try { a(); }
                catch (Exception e) { Report(e); }
            }

            for (int i = 0; i < s_pendingStart.Count; i++)
            {
                MonoBehaviour b = s_pendingStart[i];
                b.m_pendingStart = false;
                if (b.m_destroyed || b.m_started || !b.m_enableCalled) continue;
                b.m_started = true;
                if (Call(b, b.m_info.Start) is IEnumerator routine) StartCoroutine(b, routine);
            }
            s_pendingStart.Clear();

            while (s_fixedTime + FIXED <= s_time + 1e-5f)
            {
                s_fixedTime += FIXED;
                s_inFixed = true;
                Run(false);
                Physics2D.Step(FIXED);
                s_inFixed = false;
            }

            Run(true);
            ResumeCoroutines(false);
            ResumeCoroutines(true);

            while (s_destroyQueue.Count > 0)
            {
                Object[] list = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            Scenes();

            if (s_dirty)
            {
                s_dirty = false;
                s_objects.RemoveAll(go => go.m_destroyed);
                s_behaviours.RemoveAll(b => b.m_destroyed);
                Physics2D.Compact();
            }
        }

        static void Run(bool update)
        {
            int n = s_behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = s_behaviours[i];
                Action a = update ? b.m_update : b.m_fixedUpdate;
                if (a == null || b.m_destroyed || !b.m_started || !b.m_enabled || !b.m_enableCalled) continue;
                try { a(); }
                catch (Exception e) { Report(e); }
            }
        }

        internal static void Pause(bool pause)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b.m_destroyed && b.m_awoken && b.m_info.Pause != null && b.m_gameObject.activeInHierarchy)
                    Call(b, b.m_info.Pause, pause);
        }

        // ---------- scenes and views ----------

        internal static int SceneIndex(string name) => s_sceneNames.IndexOf(name);

        // -1 is a name not found, already logged by SceneManager
        static bool Valid(int index)
        {
            if (index >= 0 && index < s_sceneBuilders.Count) return true;
            if (index >= 0) Debug.LogError("Scene " + index + " couldn't be loaded: not registered");
            return false;
        }

        internal static void LoadScene(int index)
        {
            if (!Valid(index)) return;
            s_loadScene = index;
        }

        internal static AsyncOperation LoadSceneAsync(int index, bool additive)
        {
            AsyncOperation op = new AsyncOperation { m_scene = index, m_additive = additive };
            if (!Valid(index)) return op;
            s_asyncOps.Add(op);
            return op;
        }

        static void Scenes()
        {
            if (s_loadScene >= 0)
            {
                int index = s_loadScene;
                s_loadScene = -1;
                LoadNow(index, false);
                return;
            }
            foreach (AsyncOperation op in s_asyncOps.ToArray())
            {
                if (!s_asyncOps.Contains(op)) break;
                // A pending async load finishes at the end of the frame it was requested in, and
                // its progress jumps straight to 0.9 and then 1. Unity loads the scene over later
                // frames and raises progress gradually.
                op.m_progress = 0.9f;
                if (!op.allowSceneActivation) break;   // the engine's queue waits behind a held load
                s_asyncOps.Remove(op);
                LoadNow(op.m_scene, op.m_additive);
                op.m_progress = 1;
            }
        }

        internal static void LoadNow(int index, bool additive)
        {
            if (!Valid(index)) return;
            if (!additive)
            {
                s_asyncOps.Clear();
                foreach (GameObject go in s_objects.ToArray())
                    if (!go.m_destroyed && go.m_transform.m_parent == null && go.m_scene != DDOL) DestroyNow(go);
                s_activeScene = index;
            }
            s_buildScene = index;
            s_defer++;
            try { s_sceneBuilders[index](); }
            catch (Exception e) { Report(e); }
            finally
            {
                s_defer--;
                s_buildScene = -1;
            }
            if (s_defer == 0) FlushPending();
        }

        internal static GameObject Template(string path)
        {
            if (s_templates.TryGetValue(path, out GameObject root) && root) return root;
            if (!s_views.TryGetValue(path, out Func<GameObject> build)) return null;
            s_templateDepth++;
            s_defer++;
            try { root = build(); }
            catch (Exception e) { Report(e); root = null; }
            finally
            {
                s_defer--;
                s_templateDepth--;
            }
            if (s_defer == 0) FlushPending();
            if (root == null) return null;
            root.m_activeSelf = false;
            s_templates[path] = root;
            return root;
        }

        // ---------- reset ----------

        internal static void Reset()
        {
            foreach (GameObject go in s_objects) Drop(go);
            foreach (GameObject go in s_templates.Values) Drop(go);
            s_objects.Clear();
            s_behaviours.Clear();
            s_pendingStart.Clear();
            s_pendingAwake.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_later.Clear();
            s_templates.Clear();
            s_asyncOps.Clear();
            s_dirty = false;
            s_defer = s_templateDepth = 0;
            s_activeScene = s_buildScene = s_loadScene = -1;
            s_frame = 0;
            s_time = s_deltaTime = s_fixedTime = s_realtime = 0;
            s_timeScale = 1;
            s_inFixed = false;
            s_keysQueued.Clear();
            s_keysDown = new HashSet<KeyCode>();
            s_keysUp = new HashSet<KeyCode>();
            s_touch = s_touchQueued = null;
            Physics2D.Reset();
        }

        static void Drop(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components) c.m_destroyed = true;
            foreach (Transform t in go.m_transform.m_children) Drop(t.m_gameObject);
        }
    }
}
