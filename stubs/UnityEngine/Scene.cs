// Stand-in for the Unity engine's scene: objects, components, hierarchy, lifecycle messages and the
// frame loop. Nothing is rendered; the host steps frames with EngineHost.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static void Destroy(Object obj) { EngineHost.DestroyLater(obj); }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<object, object> map = Cloner.Clone(source);
            GameObject clone = (GameObject)map[source];
            clone.name = source.name + "(Clone)";
            EngineHost.AddRoot(clone);
            EngineHost.Sync(clone);
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            // Unity gives a plain GameObject a Transform. Here every object gets a RectTransform
            // as its first component, which the transform property relies on.
            m_Components.Add(new RectTransform { m_GameObject = this });
            if (!asset) EngineHost.AddRoot(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        internal bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { Transform t = transform; while (t.m_Parent != null) t = t.m_Parent; return !t.gameObject.m_IsAsset && !t.m_Destroyed; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineHost.Sync(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour b) EngineHost.Sync(b);
            return c;
        }

        public static GameObject FindWithTag(string tag)
        {
            // Unity throws when the tag is not defined. Here an unknown tag simply finds nothing
            // and returns null.
            return EngineHost.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.m_Children.ToArray())
                foreach (GameObject g in child.gameObject.Subtree()) yield return g;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in m_GameObject.m_Components.OfType<MonoBehaviour>().ToArray())
            {
                // Unity's SendMessage logs an error by default when no behaviour has the method.
                // Here, when no method is found, nothing happens.
                MethodInfo m = EngineHost.FindMethod(b.GetType(), methodName, 1);
                if (m != null) EngineHost.Call(b, m, value);
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour b) EngineHost.Sync(b); }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_Frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

        internal bool Ready
        {
            get
            {
                if (m_Wait is WaitForSeconds) return Time.time >= m_WaitUntil;
                if (m_Wait is WWW www) return www.isDone;
                if (m_Wait is AsyncOperation op) return op.isDone;
                return m_Frame < EngineHost.frameCount;
            }
        }

        // Runs to the next yield; false once the routine has ended.
        internal bool Advance()
        {
            m_Frame = EngineHost.frameCount;
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); m_Stack.Clear(); break; }
                if (!moved) { m_Stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { m_Stack.Push(inner); continue; }
                m_Wait = top.Current;
                if (m_Wait is WaitForSeconds w) m_WaitUntil = Time.time + w.m_Seconds;
                return true;
            }
            return false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_OnEnabled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (c.Advance()) EngineHost.s_Coroutines.Add(c);
            return c;
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the scene's roots, the frame loop and the lifecycle messages.
    /// </summary>
    public static class EngineHost
    {
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        static readonly List<Object> s_ToDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static int frameCount { get; private set; }

        /// <summary>
        /// Empties the scene, resets time, tweens and randomness, and keeps saved data in the given
        /// folder (PlayerPrefs and the game's files), as a fresh start of the player would.
        /// </summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject root in s_Roots.ToArray()) DestroyLater(root);
            FlushDestroyed();
            s_Roots.Clear();
            s_Coroutines.Clear();
            s_Operations.Clear();
            s_ToDestroy.Clear();
            DG.Tweening.DOTween.KillAll();
            Time.Reset();
            Random.s_Random = new System.Random(0);
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Load();
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        }

        /// <summary>Runs frames: Start, FixedUpdate, Update, coroutines, tweens, loads, then destroys.</summary>
        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames; f++)
            {
                frameCount++;
                Time.Advance();
                MonoBehaviour[] live = Live().ToArray();
                foreach (MonoBehaviour b in live)
                {
                    if (b.m_Started || !b.m_OnEnabled) continue;
                    b.m_Started = true;
                    Send(b, "Start");
                }
                // Unity runs FixedUpdate on a fixed timestep, which can be zero or several times a
                // frame. Here it runs exactly once per frame. LateUpdate is never sent.
                foreach (MonoBehaviour b in live) if (b.m_OnEnabled) Send(b, "FixedUpdate");
                foreach (MonoBehaviour b in live) if (b.m_OnEnabled) Send(b, "Update");
                foreach (Coroutine c in s_Coroutines.ToArray())
                {
                    if (c.m_Owner == null || !c.m_Owner.gameObject.activeInHierarchy) { s_Coroutines.Remove(c); continue; }
                    if (c.m_Frame < frameCount && c.Ready && !c.Advance()) s_Coroutines.Remove(c);
                }
                DG.Tweening.DOTween.Update(Time.deltaTime);
                foreach (AsyncOperation op in s_Operations.ToArray()) { op.isDone = true; s_Operations.Remove(op); }
                FlushDestroyed();
            }
        }

        /// <summary>Sends OnApplicationPause to every live behaviour, as the player does on leaving or resuming.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in Live().ToArray()) Send(b, "OnApplicationPause", paused);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return s_Roots.ToArray().SelectMany(r => r.Subtree());
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return AllObjects().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(b => b.m_OnEnabled && !b.m_Destroyed);
        }

        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static void DestroyLater(Object obj)
        {
            if (obj != null && !s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
        }

        static void FlushDestroyed()
        {
            while (s_ToDestroy.Count > 0)
            {
                Object obj = s_ToDestroy[0];
                s_ToDestroy.RemoveAt(0);
                if (obj.m_Destroyed) continue;
                if (obj is GameObject go)
                {
                    // Unity sends OnDestroy to each component of a destroyed object. Here only
                    // OnDisable reaches behaviours, through Sync, and OnDestroy is never sent.
                    go.m_ActiveSelf = false;
                    Sync(go);
                    go.transform.SetParent(null);
                    s_Roots.Remove(go);
                    foreach (GameObject g in go.Subtree().ToArray())
                    {
                        g.m_Destroyed = true;
                        foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    }
                }
                else if (obj is Component c)
                {
                    // Destroying a component sends OnDisable to an enabled behaviour, but never
                    // OnDestroy as Unity does.
                    if (c is MonoBehaviour b && b.m_OnEnabled) { b.m_OnEnabled = false; Send(b, "OnDisable"); }
                    c.m_Destroyed = true;
                    c.gameObject.m_Components.Remove(c);
                }
                else obj.m_Destroyed = true;
            }
        }

        /// <summary>Fires Awake, OnEnable and OnDisable where the object's state in the scene changed.</summary>
        internal static void Sync(GameObject root)
        {
            foreach (MonoBehaviour b in root.Subtree().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToArray()) Sync(b);
        }

        internal static void Sync(MonoBehaviour b)
        {
            if (b.m_Destroyed) return;
            bool active = b.gameObject.activeInHierarchy && b.gameObject.InScene;
            if (active && !b.m_Awoken) { b.m_Awoken = true; Send(b, "Awake"); }
            bool enable = active && b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy;
            if (enable && !b.m_OnEnabled) { b.m_OnEnabled = true; Send(b, "OnEnable"); }
            else if (!enable && b.m_OnEnabled) { b.m_OnEnabled = false; Send(b, "OnDisable"); }
        }

        /// <summary>Sends a message the way the physics engine or the player would (OnTriggerEnter2D, ...).</summary>
        public static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m != null) Call(b, m, args);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (s_Methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            // The search stops at MonoBehaviour and takes the first method with that name and
            // parameter count. Parameter types are not checked. A miss is cached as null too.
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (found != null) break;
            }
            s_Methods[(type, name, parameters)] = found;
            return found;
        }

        internal static void Call(object target, MethodInfo m, params object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }
}
