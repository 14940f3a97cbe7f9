// Stand-in for the Unity engine (GameObject, Component, Behaviour, MonoBehaviour, coroutines): written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool dontDestroy;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object here gets a RectTransform, even outside a canvas, unlike Unity, where a
            // plain GameObject gets a Transform.
            transform = new RectTransform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf_ == value || destroyed) return;
            var tree = Engine.Hierarchy(this).ToList();
            var before = tree.Select(g => g.activeInHierarchy).ToList();
            activeSelf_ = value;
            for (int i = 0; i < tree.Count; i++)
            {
                var g = tree[i];
                if (g.destroyed || before[i] == g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (g.activeInHierarchy != !before[i]) break;
                    if (!before[i]) Engine.Activate(c); else Engine.Deactivate(c);
                }
            }
        }

        public bool CompareTag(string t) => tag == t;

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { rc.m_Type0, rc.m_Type1 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ApplyDefaults(c);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
            Engine.Hierarchy(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();


        // shortcut properties of Unity 4
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var root in Engine.objects.Where(g => !g.destroyed && g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
                {
                    var t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return root;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, enabledFired, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject != null ? gameObject.name : base.name; set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
        public bool CompareTag(string t) => gameObject.tag == t;

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool enabled_ = true;
        public bool enabled
        {
            get => enabled_;
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (destroyed || gameObject == null || !gameObject.activeInHierarchy || Engine.building) return;
                if (value) Engine.Activate(this);
                else if (enabledFired) { enabledFired = false; Engine.Call(this, "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = (IEnumerator)m.Invoke(this, null);
            return Coroutines.Start(this, e, methodName);
        }

    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal object waiting;
        internal float resumeTime;
        internal int lastFrame = -1;
        internal bool done;
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, methodName = name };
            if (routine == null) { co.done = true; return co; }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true; return co;
            }
            co.stack.Add(routine);
            all.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in all.ToArray()) if (c.owner == (object)owner && match(c)) { c.done = true; all.Remove(c); }
        }
        internal static void StopAll(MonoBehaviour owner) => Stop(owner, c => true);

        static bool Ready(Coroutine c)
        {
            switch (c.waiting)
            {
                case WaitForSeconds _: return Time.time >= c.resumeTime - 1e-5f;
                case WWW w: return w.isDone;
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        /// <summary>Runs the coroutine until its next yield.</summary>
        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.waiting = null;
            while (!c.done && c.stack.Count > 0)
            {
                var top = c.stack[c.stack.Count - 1];
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
                if (c.done) return;
                if (!more) { c.stack.RemoveAt(c.stack.Count - 1); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Add(nested); continue; }
                c.waiting = y;
                if (y is WaitForSeconds ws) c.resumeTime = Time.time + ws.seconds;
                if (y is Coroutine inner && inner.done) continue;
                return;
            }
            Finish(c);
        }
        static void Finish(Coroutine c) { c.done = true; all.Remove(c); }

        internal static void ResumeAll()
        {
            foreach (var c in all.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                if (c.lastFrame == Time.frameCount || !Ready(c)) continue;
                Step(c);
            }
        }
    }
}
