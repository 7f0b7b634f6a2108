// Stand-in for Unity's player loop (UnityEngine): the one entry that the start and the tests call to
// run frames. A frame sends Start before a behaviour's first Update, then FixedUpdate and Update,
// resumes coroutines, destroys what Destroy was given and loads a scene that LoadScene asked for.
// Messages are found by name, private ones too; an exception in one is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string pendingScene;

        /// <summary>What the engine logged: Debug.Log lines and the exceptions that messages threw.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>What the start builds when a scene of that name is loaded.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string LoadedScene { get; private set; }
        public static bool HasQuit { get; internal set; }
        public static int FrameCount { get; private set; }

        /// <summary>A new run of the player: the scene emptied, time back to 0, PlayerPrefs read again from its file.</summary>
        public static void Restart()
        {
            foreach (var go in objects.ToList()) Kill(go);
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            keysDown.Clear();
            pendingScene = null;
            LoadedScene = null;
            HasQuit = false;
            Log.Clear();
            Time.Reset();
            PlayerPrefs.Reload();
            Resources.assets.Clear();
            Advertisements.Advertisement.Reset();
            GooglePlayConnection.Reset();
            AndroidAdMobController.Reset();
        }

        /// <summary>Makes Input.GetKeyDown true for the key during the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        public static void Frames(int count, float step = 1f / 30f)
        {
            for (int i = 0; i < count; i++) Frame(step);
        }

        public static void Frame(float step = 1f / 30f)
        {
            FrameCount++;
            Time.Advance(step);
            var live = Behaviours();
            foreach (var b in live.Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            // FixedUpdate is sent exactly once per frame in this stub, whatever the step, unlike
            // Unity, which sends it zero or more times per frame on a fixed timestep.
            foreach (var b in live.Where(Runs)) Send(b, "FixedUpdate");
            foreach (var b in live.Where(Runs)) Send(b, "Update");
            foreach (var c in routines.ToList())
            {
                if (c.done || c.resumeFrame > FrameCount || !routines.Contains(c)) continue;
                c.waiting?.Wait();
                Resume(c);
            }
            routines.RemoveAll(c => c.done);
            keysDown.Clear();
            EndOfFrame();
        }

        public static void Pause(bool paused)
        {
            foreach (var b in Behaviours()) Send(b, "OnApplicationPause", paused);
        }

        /// <summary>Unity quitting: OnApplicationQuit to every behaviour.</summary>
        public static void Quit()
        {
            foreach (var b in Behaviours()) Send(b, "OnApplicationQuit");
            HasQuit = true;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<MonoBehaviour>().Where(b => b.isEnabled && !b.destroyed).ToList();
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.isEnabled && b.gameObject.activeInHierarchy;
        }

        private static void EndOfFrame()
        {
            foreach (var o in destroyQueue.ToList()) Kill(o);
            destroyQueue.Clear();
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Kill(go);
            LoadedScene = scene;
            // A name missing from Scenes still empties the scene in this stub and loads nothing,
            // unlike Unity, which logs an error and keeps the current scene.
            if (Scenes.TryGetValue(scene, out var build)) build();
        }

        private static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var t in go.transform.Walk(true).ToList())
                {
                    foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (b.awoken) Send(b, "OnDestroy");
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    routines.RemoveAll(r => r.owner.gameObject == t.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.isEnabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                routines.RemoveAll(r => r.owner == c);
            }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var t in go.transform.Walk(false).ToList())
                foreach (var c in t.gameObject.components.ToList())
                    if (t.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var t in go.transform.Walk(true).ToList())
            {
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken && b.isEnabled) Send(b, "OnDisable");
                routines.RemoveAll(r => r.owner.gameObject == t.gameObject);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Sends a message; true when the behaviour has a method of that name.</summary>
        internal static bool Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine && b.gameObject.activeInHierarchy) StartRoutine(b, message, routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException, b.GetType().Name + "." + message);
            }
            return true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                LogMessage("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = name, routine = routine };
            routines.Add(c);
            Resume(c);
            return c;
        }

        private static void Resume(Coroutine c)
        {
            c.waiting = null;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                LogException(e, c.owner.GetType().Name + "." + c.methodName);
                return;
            }
            // Any yielded value other than a WWW, such as WaitForSeconds or another coroutine,
            // resumes on the next frame in this stub, unlike Unity, which waits out the time or
            // the inner coroutine first.
            c.waiting = c.routine.Current as WWW;
            c.resumeFrame = FrameCount + 1;
        }

        internal static void LogMessage(string message)
        {
            Log.Add(message);
            Console.WriteLine(message);
        }

        internal static void LogException(Exception e, string where)
        {
            LogMessage(e.GetType().Name + ": " + e.Message + " (in " + where + ")\n" + e.StackTrace);
        }
    }
}
