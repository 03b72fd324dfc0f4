// Stand-in for the Unity engine: the frame loop, script messages, activation and destruction of objects, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host drives the frame loop through this class (stand-in API).
    public static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();

        // The live components of type T on the scene's active objects, in creation order.
        internal static List<T> Active<T>() where T : Component
        {
            var r = new List<T>();
            foreach (var go in objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.m_components) if (c is T t && !c.m_destroyed) r.Add(t);
            return r;
        }

        /// Exceptions thrown by script messages, coroutines and invokes, caught by the loop (stand-in API).
        public static readonly List<string> errors = new List<string>();

        /// Advances one frame (stand-in API).
        public static void Step(float dt = 0.02f)
        {
            ProcessDestroys();
            Time.BeginFrame(dt);
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate and the physics step run exactly once per frame, with the frame's scaled
            // delta, and are skipped when timeScale is zero. Unity instead runs zero or more fixed
            // steps per frame at fixedDeltaTime intervals, and Time.deltaTime reads as
            // fixedDeltaTime inside them.
            if (Time.deltaTime > 0f)
            {
                Phase("FixedUpdate");
                Physics.FixedStep(Time.deltaTime);
            }
            RunStarts();
            Phase("Update");
            TickCoroutines(When.Update);
            TickInvokes();
            TickAsync();
            Phase("LateUpdate");
            TickCoroutines(When.EndOfFrame);
            ProcessDestroys();
            LoadPendingScene();
            objects.RemoveAll(g => g.m_destroyed);
            behaviours.RemoveAll(b => b.m_destroyed);
        }

        /// Steps until `seconds` of unscaled time have passed (stand-in API).
        public static void Run(float seconds, float dt = 0.02f)
        {
            double end = Time.s_unscaled + seconds - 1e-6;
            while (Time.s_unscaled < end) Step(dt);
        }

        /// A fresh world: everything destroyed without messages, time, scenes, resources and input cleared (stand-in API).
        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.m_destroyed = true;
                foreach (var c in go.m_components) c.m_destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear();
            coroutines.Clear(); invokes.Clear(); asyncOps.Clear();
            s_scenes.Clear(); s_build.Clear(); s_pendingScene = null;
            Application.s_level = ""; Application.quitRequested = false;
            Resources.Clear(); Input.Reset(); Time.Reset(); Physics.Reset(); Screen.Reset();
            errors.Clear(); Debug.messages.Clear();
        }

        /// Turns a host-built object into a prefab asset: out of the scene, no messages, kept across loads (stand-in API).
        public static GameObject MakePrefab(GameObject go)
        {
            bool was = go.activeInHierarchy;
            if (go.transform.m_parent is not null) go.transform.SetParentSilent(null);
            go.m_asset = true;
            if (was) Deactivate(go);
            return go;
        }

        /// An empty prefab asset root; components added to it (and to objects parented under it) get no messages (stand-in API).
        public static GameObject MakePrefab(string name) => MakePrefab(new GameObject(name));

        // ---- message dispatch ----
        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();

        // The most-derived declaration of a method with that name (fields and properties are not looked at).
        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out var found)) return found;
            for (var k = type; k is not null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
            {
                var ms = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
                if (ms.Length > 0) { found = ms; break; }
            }
            return s_methods[(type, name)] = found;
        }

        // Calls a method by name with or without the argument; returns false when there is no such method.
        internal static bool Send(MonoBehaviour mb, string name, bool hasArg, object arg)
        {
            var ms = Methods(mb.GetType(), name);
            if (ms is null) return false;
            var pick = Pick(ms, hasArg, arg, out var args);
            if (pick is null) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name); return true; }
            try
            {
                var r = pick.Invoke(mb, args);
                if (r is IEnumerator e && !mb.m_destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Fail(mb, name, ex.InnerException ?? ex); }
            return true;
        }

        // The overload a call picks: one taking the argument, else a parameterless one; without an argument, else one
        // parameter given its default value. Null when none fits (or there is no method: ms null).
        internal static MethodInfo Pick(MethodInfo[] ms, bool hasArg, object arg, out object[] args)
        {
            args = null;
            if (ms is null) return null;
            if (hasArg)
                foreach (var m in ms)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && Fits(ps[0].ParameterType, ref arg)) { args = new[] { arg }; return m; }
                }
            var pick = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (pick is not null || hasArg) return pick;
            pick = ms.FirstOrDefault(m => m.GetParameters().Length == 1);
            if (pick is null) return null;
            var pt = pick.GetParameters()[0].ParameterType;
            args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            return pick;
        }

        static bool Fits(Type t, ref object arg)
        {
            if (arg is null) return !t.IsValueType || Nullable.GetUnderlyingType(t) is not null;
            if (t.IsInstanceOfType(arg)) return true;
            if (t.IsPrimitive && arg is IConvertible)
            {
                try { arg = Convert.ChangeType(arg, t); return true; } catch (Exception) { return false; }
            }
            return false;
        }

        internal static void Fail(object where, string what, Exception ex)
        {
            string who = where is Object o ? o.GetType().Name + " on '" + o.name + "'" : where?.ToString();
            string msg = who + "." + what + ": " + ex;
            errors.Add(msg);
            Debug.LogError(msg);
        }

        // Sends a message to every script on the object; false when none has the method.
        internal static bool SendToObject(GameObject go, string name, bool hasArg, object arg)
        {
            bool any = false;
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) any |= Send(mb, name, hasArg, arg);
            return any;
        }

        // ---- frame phases ----
        static void Phase(string name)
        {
            // Scripts receive each phase in the order they were registered; there are no script
            // execution order settings as Unity has.
            foreach (var mb in behaviours.ToArray())
                if (mb.m_started && mb.m_live && !mb.m_destroyed) Send(mb, name, false, null);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (var mb in behaviours.ToArray())
                    if (!mb.m_started && mb.m_live && !mb.m_destroyed) { mb.m_started = true; any = true; Send(mb, "Start", false, null); }
                if (!any) break;
            }
        }

        // ---- activation ----
        internal static void Added(MonoBehaviour mb) { if (mb.gameObject.activeInHierarchy) Wake(mb); }

        // Awake once, then OnEnable when the script is enabled on an active object.
        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken) { mb.m_awoken = true; Send(mb, "Awake", false, null); }
            Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.m_awoken && mb.m_enabled && !mb.m_live && !mb.m_destroyed && mb.gameObject.activeInHierarchy) { mb.m_live = true; Send(mb, "OnEnable", false, null); }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.m_live) { mb.m_live = false; Send(mb, "OnDisable", false, null); }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) Wake(mb);
            foreach (var ch in go.transform.m_children.ToArray())
                if (ch.gameObject.m_activeSelf) Activate(ch.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                StopCoroutines(mb);
                Disable(mb);
            }
            foreach (var ch in go.transform.m_children.ToArray())
                if (ch.gameObject.m_activeSelf) Deactivate(ch.gameObject);
        }

        internal static void HierarchyChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        // ---- destruction ----
        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.m_destroyed) return;
            if (o is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var g in all)
                    foreach (var c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Send(mb, "OnDestroy", false, null);
                if (go.transform.m_parent is not null) go.transform.m_parent.m_children.Remove(go.transform);
                go.transform.m_parent = null;
                foreach (var g in all)
                {
                    g.m_destroyed = true;
                    foreach (var c in g.m_components) { c.m_destroyed = true; if (c is MonoBehaviour mb) { StopCoroutines(mb); CancelInvokes(mb, null); } }
                }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb); CancelInvokes(mb, null);
                    Disable(mb);
                    if (mb.m_awoken) Send(mb, "OnDestroy", false, null);
                }
                c.m_destroyed = true;
                c.m_go?.m_components.Remove(c);
            }
            else o.m_destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var ch in go.transform.m_children) Collect(ch.gameObject, all);
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 16; guard++)
            {
                var due = destroyQueue.Where(d => d.due <= Time.s_time + 1e-5).ToList();
                if (due.Count == 0) break;
                destroyQueue.RemoveAll(d => d.due <= Time.s_time + 1e-5);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }
    }

    public static class Time
    {
        internal static double s_time, s_unscaled;
        internal static float s_dt, s_udt, s_scale = 1f;
        internal static int s_frame;

        public static float time => (float)s_time;
        public static float deltaTime => s_dt;
        public static float unscaledTime => (float)s_unscaled;
        public static float unscaledDeltaTime => s_udt;
        /// <summary>
        /// Here this is the sum of the stepped unscaled deltas rather than wall-clock time as in
        /// Unity, so it does not move between Step calls however long they take.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_unscaled;
        public static int frameCount => s_frame;
        public static float timeScale { get => s_scale; set => s_scale = Math.Max(0f, value); }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void BeginFrame(float dt)
        {
            s_frame++;
            s_udt = dt; s_unscaled += dt;
            s_dt = dt * s_scale; s_time += s_dt;
        }

        internal static void Reset()
        {
            s_time = s_unscaled = 0; s_dt = s_udt = 0f; s_scale = 1f; s_frame = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
