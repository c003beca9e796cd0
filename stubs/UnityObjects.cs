// Stand-in for the Unity engine (UnityEngine), which is the host and is not rebuilt. This file holds the
// object model: objects that read as null once destroyed, game objects and components, the message calls
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), Instantiate, Destroy and the frame loop the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        internal Object CloneRaw()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here: for a component, original as GameObject is
            // null and the clone throws, while Unity copies the component's whole object and
            // returns the matching component.
            return Engine.Clone(original as GameObject) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The copy's Awake and OnEnable run inside Clone, before position and rotation are
            // set, so they still see the original's values; in Unity they already see the new
            // ones.
            GameObject copy = Engine.Clone(original as GameObject);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }

        /// <summary>Pass typeof(RectTransform) for a UI object.</summary>
        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is Transform t && ReferenceEquals(transform, null)) transform = t;
            if (component is Behaviour behaviour) Engine.behaviours.Add(behaviour);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T found) return found;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, onEnabled;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.Refresh(gameObject);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// The stand-in's own calls for the host: one frame at a time, the live objects, and a reset for tests.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int loading;

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        /// <summary>
        /// Runs Start and Update of the active behaviours in creation order, then the pending Destroys and
        /// scene load.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours.ToArray())
            {
                // Only Start and Update are sent each frame. Unity also sends FixedUpdate and
                // LateUpdate, and it does not promise creation order.
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "Update");
            }
            Input.EndFrame();
            while (doomed.Count > 0)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            if (SceneManager.pending != null) LoadScene();
        }

        /// <summary>Destroys every object, kept ones too, and clears saved preferences and time.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            doomed.Clear();
            SceneManager.pending = null;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.Reset();
        }

        static void LoadScene()
        {
            string scene = SceneManager.pending;
            SceneManager.pending = null;
            Console.WriteLine("scene " + scene);
            foreach (GameObject go in objects.ToArray()) if (!go.kept && !go.transform.parent) DestroyNow(go);
            loading++;
            try { SceneManager.sceneBuilder?.Invoke(scene); }
            finally { loading--; }
            foreach (GameObject go in objects.ToArray()) if (!go.transform.parent) Refresh(go);
        }

        /// <summary>Brings Awake, OnEnable and OnDisable in line with what is active, down the hierarchy.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading > 0 || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                if (!b.awoken && go.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                bool on = b.awoken && b.isActiveAndEnabled;
                if (on != b.onEnabled)
                {
                    b.onEnabled = on;
                    Send(b, on ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void Send(Behaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(Behaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(b.GetType(), message)] = method;
            }
            // The return value is dropped, so a Start or other message written as an IEnumerator
            // never runs its body here, where Unity would run it as a coroutine.
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>Every OnDisable runs before any OnDestroy, and both before a component is gone.</summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (!(o is GameObject || o is Component)) { o.destroyed = true; return; }
            GameObject go = o as GameObject;
            // A Transform passed on its own goes through here like any other component: it is
            // removed and the object's transform reads as destroyed. Unity refuses to destroy a
            // Transform.
            Component[] parts = go ? go.components.ToArray() : new[] { (Component)o };
            if (go) foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Behaviour b in parts.OfType<Behaviour>().Where(b => b.onEnabled))
            {
                b.onEnabled = false;
                Send(b, "OnDisable");
            }
            foreach (Behaviour b in parts.OfType<Behaviour>())
            {
                if (b.awoken) Send(b, "OnDestroy");
                behaviours.Remove(b);
            }
            foreach (Component c in parts)
            {
                c.destroyed = true;
                if (!go) c.gameObject.components.Remove(c);
            }
            if (!go) return;
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parentTransform) go.transform.parentTransform.children.Remove(go.transform);
        }

        /// <summary>
        /// Copies the whole hierarchy with its components and field values; fields that point inside it
        /// point at the copies, as for a prefab.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            loading++;
            try
            {
                root = CloneTree(original, null, map);
                foreach (Component copy in map.Values.OfType<Component>()) Remap(copy, map);
            }
            finally { loading--; }
            root.name = original.name + "(Clone)";
            Refresh(root);
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = (GameObject)source.CloneRaw();
            go.components = new List<Component>();
            go.kept = false;
            map[source] = go;
            objects.Add(go);
            foreach (Component c in source.components)
            {
                // CloneRaw is a shallow copy. Every field, serialized or not, keeps its value, and
                // lists and arrays other than Object arrays stay shared with the original;
                // RoadSegment's obstacles list would be shared this way. Unity deep-copies
                // serialized fields and gives non-serialized ones their initial values.
                Component copy = (Component)c.CloneRaw();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                if (copy is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parentTransform = parent;
                    if (parent) parent.children.Add(t);
                    go.transform = t;
                }
                if (copy is Behaviour b)
                {
                    b.awoken = b.started = b.onEnabled = false;
                    behaviours.Add(b);
                }
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(copy, mapped);
                    else if (value is Object[] array && f.FieldType.IsArray)
                    {
                        Object[] copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            if (!ReferenceEquals(copied[i], null) && map.TryGetValue(copied[i], out mapped)) copied[i] = mapped;
                        }
                        f.SetValue(copy, copied);
                    }
                }
            }
        }
    }
}
