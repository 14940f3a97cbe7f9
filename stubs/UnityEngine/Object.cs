// Stand-in for the Unity engine (UnityEngine.Object, attributes, Instantiate, Destroy): written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
    }


    public class Object
    {
        static int nextId = 1;
        internal int id = nextId++;
        internal bool destroyed;
        [SerializeField] string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.destroyQueue.Add((obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // This marks the root of the target's hierarchy even when the target is a child, so
            // the whole hierarchy is kept. Unity instead acts only on root GameObjects, or on
            // components on them, and logs a warning for a child.
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Instantiate(original, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => Engine.FindObjects(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.FindObjects(type).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    /// <summary>The one registry of live objects, the message dispatcher and the copier behind Instantiate.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static bool building;

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            var key = (t, name, argc);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var bt = t; bt != null && m == null; bt = bt.BaseType)
                foreach (var mi in bt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && (mi.GetParameters().Length == argc || (argc == 1 && mi.GetParameters().Length == 0))) { if (m == null || mi.GetParameters().Length == argc) m = mi; }
            methodCache[key] = m;
            return m;
        }

        internal static bool HasMessage(Component c, string name) => FindMethod(c.GetType(), name, 0) != null;

        /// <summary>Calls a message; an exception is logged like Unity does and does not stop the caller.</summary>
        internal static object Call(Component c, string name, object arg = null, bool withArg = false)
        {
            var m = FindMethod(c.GetType(), name, withArg ? 1 : 0);
            if (m == null) return null;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                return result;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
            return null;
        }

        internal static bool IsLive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        /// <summary>First activation: Awake; then OnEnable when the component is enabled.</summary>
        internal static void Activate(Component c)
        {
            if (c.destroyed || building) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled) && !c.enabledFired)
            { c.enabledFired = true; Call(c, "OnEnable"); }
        }
        internal static void Deactivate(Component c)
        {
            if (c.enabledFired) { c.enabledFired = false; Call(c, "OnDisable"); }
            if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
        }

        /// <summary>Runs Awake/OnEnable for every component of the hierarchies that is now active.</summary>
        internal static void ActivateTree(GameObject root)
        {
            if (building) return;
            foreach (var go in Hierarchy(root).ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) if (go.activeInHierarchy) Activate(c);
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToArray())
                foreach (var g in Hierarchy(child.gameObject)) yield return g;
        }

        // ---- destroying ----
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyComponent(c, true);
                go.destroyed = true;
                go.transform.DetachFromParent();
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) DestroyComponent(c, false);
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c, bool whole)
        {
            if (c.destroyed) return;
            if (c.enabledFired) { c.enabledFired = false; Call(c, "OnDisable"); }
            if (c.awoken) Call(c, "OnDestroy");
            if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
            c.destroyed = true;
            if (!whole || !(c is Transform)) c.gameObject.components.Remove(c);
        }
        internal static void ProcessDestroyQueue()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time + 1e-4f).ToList();
            foreach (var d in due) destroyQueue.Remove(d);
            foreach (var d in due) DestroyNow(d.obj);
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null) return CloneAsset(original);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyObjects(srcRoot, null, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            }
            finally { building = wasBuilding; }
            copy.name = srcRoot.name + "(Clone)";
            copy.transform.localScale = srcRoot.transform.localScale;
            copy.transform.position = position ?? srcRoot.transform.position;
            copy.transform.rotation = rotation ?? srcRoot.transform.rotation;
            ActivateTree(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static Object CloneAsset(Object original)
        {
            var clone = (Object)Activator.CreateInstance(original.GetType(), true);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (var f in SerializedFields(original.GetType())) f.SetValue(clone, CopyValue(f.GetValue(original), map));
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer; go.activeSelf_ = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children) CopyObjects(child.gameObject, go.transform, map);
            return go;
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }
        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            // Nested containers pass this check, because the element test goes back through the
            // same array and List branches: int[][], List<int>[] and List<List<int>> all return
            // true. Unity does not serialize such nested arrays or lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            // Every generic type other than List<> is rejected, including a closed generic
            // [Serializable] class. Unity does serialize fields of a closed generic [Serializable]
            // class type.
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] SerializedFields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerializedField(f)) list.Add(f);
            return fieldCache[t] = list.ToArray();
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(src.GetType()))
            {
                if (f.DeclaringType == typeof(Object)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
            if (src is Behaviour sb) ((Behaviour)dst).enabled_ = sb.enabled_;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Events.UnityEventBase ev) return ev.Clone();
            // A boxed struct is returned as the same boxed value, and its fields are not walked. A
            // list or class instance held inside a [Serializable] struct therefore stays shared
            // between the original and the clone. Unity's Instantiate gives the clone its own
            // copies of such nested serialized data.
            if (t.IsValueType) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var item in list) nl.Add(CopyValue(item, map));
                return nl;
            }
            if (!IsSerializableType(t)) return v;
            var n = Activator.CreateInstance(t, true);
            map[v] = n;
            foreach (var f in SerializedFields(t)) f.SetValue(n, CopyValue(f.GetValue(v), map));
            return n;
        }

        /// <summary>Serialization defaults: serialized fields left null get "", an empty array/List or a new [Serializable] instance.</summary>
        internal static void ApplyDefaults(object target, int depth = 0)
        {
            // Nesting stops after seven levels, depths 0 through 6, so deeper [Serializable]
            // fields stay null. Unity's serialization depth limit is ten levels.
            if (depth > 6) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                var t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) v = Activator.CreateInstance(t, true);
                else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    v = Activator.CreateInstance(t, true);
                    ApplyDefaults(v, depth + 1);
                }
                if (v != null) f.SetValue(target, v);
            }
        }
    }
}
