// Stand-in for Unity's engine (UnityEngine): the object model. GameObjects with names, tags,
// layers, active state and a transform hierarchy; components added, found and removed; Awake,
// OnEnable, OnDisable and OnDestroy sent as Unity sends them; Instantiate cloning serialised
// fields; Destroy at the end of the frame, after which the object equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        private string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

        public static void Destroy(Object obj) { if (!(obj is null)) EngineLoop.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // For a child object this stub keeps its root's whole hierarchy, whereas Unity keeps
            // only root objects and, for a child, warns and does nothing.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched here, so asking for GameObject gives an empty array,
            // whereas Unity returns the active GameObjects.
            return EngineLoop.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray<Object>();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        private bool _active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            AttachComponent(new Transform());
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return !destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }
        internal void SetActiveSilently(bool value) { _active = value; }

        public static GameObject Find(string name)
        {
            // The whole name is compared, so a path such as "a/b" finds nothing here, while
            // Unity's GameObject.Find follows such a path through the hierarchy.
            return EngineLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool wasActive = activeInHierarchy;
            _active = value;
            if (!wasActive && activeInHierarchy) EngineLoop.Activate(this);
            else if (wasActive && !activeInHierarchy) EngineLoop.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = AttachComponent((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        internal Component AttachComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T[] GetComponentsInChildren<T>() { return transform.Walk(false).SelectMany(t => t.gameObject.components).OfType<T>().ToArray(); }

        /// <summary>Calls the named method on every behaviour of this active object, as Unity does.</summary>
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= EngineLoop.Send(b, methodName);
            if (!received) EngineLoop.LogMessage("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        private GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public bool CompareTag(string t) { return _gameObject.CompareTag(t); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
                    EngineLoop.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal WWW waiting;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, 0);
            if (m == null) { EngineLoop.LogMessage("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return EngineLoop.StartRoutine(this, methodName, (IEnumerator)m.Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartRoutine(this, null, routine); }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in EngineLoop.routines.Where(r => r.owner == this && r.methodName == methodName)) c.done = true;
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// Here rotation is a plain field, not combined with the parent's rotation, while in Unity
        /// it is the world rotation derived through the hierarchy.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, ignoring the parent's
            // rotation and scale, which Unity applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
        public int childCount { get { return children.Count; } }
        internal Transform root { get { return _parent == null ? this : _parent.root; } }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                bool wasActive = gameObject.activeInHierarchy;
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = world;
                if (!wasActive && gameObject.activeInHierarchy) EngineLoop.Activate(gameObject);
                else if (wasActive && !gameObject.activeInHierarchy) EngineLoop.Deactivate(gameObject);
            }
        }

        public Transform GetChild(int index) { return children[index]; }
        internal void SetParentSilently(Transform p) { _parent = p; }

        /// <summary>Finds a child by name, or a descendant by a path such as "a/b", active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal IEnumerable<Transform> Walk(bool includeInactive)
        {
            if (destroyed || (!includeInactive && !gameObject.activeInHierarchy)) yield break;
            yield return this;
            foreach (var c in children.ToList())
                foreach (var t in c.Walk(includeInactive)) yield return t;
        }
    }

    /// <summary>Instantiate: a copy of the hierarchy whose components keep their serialised fields.</summary>
    internal static class Cloner
    {
        public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source.transform, null, map).gameObject;
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (copy.activeInHierarchy) EngineLoop.Activate(copy);
            return map[original];
        }

        private static Transform CopyTree(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject src = t.gameObject;
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.SetActiveSilently(src.activeSelf);
            map[src] = go;
            map[t] = go.transform;
            go.transform.localPosition = t.localPosition;
            go.transform.localScale = t.localScale;
            go.transform.rotation = t.rotation;
            if (parent != null) { parent.children.Add(go.transform); go.transform.SetParentSilently(parent); }
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var nc = go.AttachComponent((Component)Activator.CreateInstance(c.GetType(), true));
                if (c is Behaviour b) ((Behaviour)nc).isEnabled = b.isEnabled;
                map[c] = nc;
            }
            foreach (var child in t.children.Where(ch => !ch.destroyed)) CopyTree(child, go.transform, map);
            return go.transform;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serialised(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        private static bool Serialised(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>)) return false;
            return true;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other reference values, such as instances of plain classes, are shared between
            // original and clone here, while Unity gives the clone its own copy of serialisable
            // classes.
            return value;
        }
    }
}
