// Stand-in for the game engine's player loop, the one piece that is not the engine's public API:
// scenes registered by name (each a method that builds its objects) and a frame step that calls the
// scripts' Awake, Start, Update, OnDisable, Invoke and coroutines. Also the engine's SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Scaled and real time are compared with this much slack, so that float steps of 1/30 s
        // reach a wait of 0.1 s in three frames.
        const double Slack = 1e-4;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string sceneName = "", pending;
        static bool building;
        static int frame;
        internal static double clock, realtime;

        /// <summary>Set when the game asks to quit.</summary>
        public static bool quit;

        /// <summary>The objects of the current scene, prefabs left out.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>The saved PlayerPrefs, by key.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.saved;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys the current scene's objects, builds the named one and wakes its active objects.</summary>
        public static void Load(string name)
        {
            pending = null;
            objects.ForEach(g => g.Destroy());
            objects.Clear();
            sceneName = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject g in objects.ToList())
                if (!g.transform.parent) Wake(g);
        }

        /// <summary>Keeps a built hierarchy out of the scene, for Instantiate to copy.</summary>
        public static void Prefab(GameObject root)
        {
            foreach (GameObject g in root.Tree(false)) objects.Remove(g);
        }

        /// <summary>One frame of the given real seconds: a requested scene load, then Start, Update, due Invokes and coroutines.</summary>
        public static void Frame(float seconds)
        {
            if (pending != null) Load(pending);
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            realtime += seconds;
            List<MonoBehaviour> all = objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all.Where(b => !b.started && Running(b)).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in all.Where(b => b.started && Running(b)).ToList()) Call(b, "Update");
            foreach (MonoBehaviour b in all)
                foreach (var invoke in b.invokes.ToList())
                    if (b && invoke.due <= clock + Slack && b.invokes.Remove(invoke)) Call(b, invoke.method);
            foreach (MonoBehaviour b in all)
                foreach (Coroutine c in b.coroutines.ToList())
                    if (b.coroutines.Contains(c) && c.frame < frame &&
                        (c.wait is WaitForSecondsRealtime ? realtime : clock) + Slack >= c.resumeAt)
                        Resume(b, c);
        }

        static bool Running(MonoBehaviour b) => b && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Wake(GameObject root)
        {
            foreach (GameObject g in root.Tree(true).ToList())
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                    if (!b.awoken) Awake(b);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (building) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void Disabled(MonoBehaviour b)
        {
            if (b.awoken) Call(b, "OnDisable");
        }

        internal static void Resume(MonoBehaviour b, Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(b, e); more = false; }
            if (!more)
            {
                b.coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frame;
            c.resumeAt = c.wait switch
            {
                WaitForSeconds w => clock + w.seconds,
                WaitForSecondsRealtime r => realtime + r.seconds,
                _ => 0,
            };
        }

        internal static MethodInfo Method(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethod(name, flags);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls the named method, private ones too, with the value when it takes one; an exception is logged, as the engine does.</summary>
        internal static bool Call(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (Exception e) { Report(b, (e as TargetInvocationException)?.InnerException ?? e); }
            return true;
        }

        static void Report(MonoBehaviour b, Exception e) =>
            Debug.LogError(e.GetType().Name + " in " + b.GetType().Name + ": " + e.Message);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Both loads happen at the start of the next frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        public static void LoadSceneAsync(string sceneName) => Engine.pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
