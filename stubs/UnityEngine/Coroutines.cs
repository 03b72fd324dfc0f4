// Stand-in for the Unity engine: coroutines, yield instructions, Invoke/InvokeRepeating and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal string m_method;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal int m_waitFrame;
        internal double m_until;
        internal bool m_done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// Resumes in the EndOfFrame tick, which runs right after LateUpdate in the same step; Unity
    /// resumes it after the frame has been rendered.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // A scene load in progress: progress rises to 0.9 and waits there while allowSceneActivation is false.
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unlike Unity's AsyncOperation, there is no public isDone, priority or completed event;
        /// only progress and allowSceneActivation are exposed.
        /// </summary>
        internal string m_scene;
        internal float m_progress;
        internal bool m_done;
        public float progress => m_progress;
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() { m_progress = 1f; m_done = true; }
    }

    public static partial class Engine
    {
        internal enum When { Update, EndOfFrame }

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine is null) return null;
            if (owner.m_destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner, m_method = method };
            c.m_stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        // Runs the coroutine until its next wait (a nested IEnumerator runs at once, inside it).
        static void Resume(Coroutine c)
        {
            while (!c.m_done)
            {
                if (c.m_stack.Count == 0) { c.m_done = true; break; }
                var e = c.m_stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Fail(c.m_owner, c.m_method ?? "coroutine", ex); c.m_done = true; break; }
                if (!more) { c.m_stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator sub) { c.m_stack.Push(sub); continue; }
                c.m_wait = y; c.m_waitFrame = Time.s_frame;
                if (y is WaitForSeconds w) c.m_until = Time.s_time + w.m_Seconds;
                return;
            }
            coroutines.Remove(c);
            foreach (var w in coroutines.ToArray())
                if (w.m_wait == c && !w.m_done) Resume(w);
        }

        static bool Ready(Coroutine c, When when)
        {
            switch (c.m_wait)
            {
                case WaitForEndOfFrame _: return when == When.EndOfFrame;
                case WaitForSeconds _: return when == When.Update && Time.s_frame > c.m_waitFrame && Time.s_time >= c.m_until - 1e-5;
                case Coroutine other: return when == When.Update && other.m_done;
                case AsyncOperation op: return when == When.Update && op.m_done;
                default: return when == When.Update && Time.s_frame > c.m_waitFrame;
            }
        }

        static void TickCoroutines(When when)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.m_done || c.m_owner.m_destroyed) { coroutines.Remove(c); continue; }
                if (Ready(c, when)) Resume(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which = null)
        {
            foreach (var c in coroutines)
                if (c.m_owner == (object)owner && (which is null || which(c))) c.m_done = true;
        }

        // ---- Invoke / InvokeRepeating (scaled time) ----
        sealed class Invocation { public MonoBehaviour mb; public string name; public double due; public float rate; public bool dead; }
        static readonly List<Invocation> invokes = new List<Invocation>();

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate) =>
            invokes.Add(new Invocation { mb = mb, name = name, due = Time.s_time + Math.Max(0f, delay), rate = rate });

        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            foreach (var i in invokes) if (i.mb == (object)mb && (name is null || i.name == name)) i.dead = true;
        }

        static void TickInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.dead || i.mb.m_destroyed) { i.dead = true; continue; }
                if (Time.s_time < i.due - 1e-5) continue;
                if (i.rate < 0f) i.dead = true;
                else i.due = i.rate > 0f ? i.due + i.rate : Math.Max(i.due, Time.s_time + 1e-9);
                if (!Send(i.mb, i.name, false, null))
                    Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
            }
            invokes.RemoveAll(i => i.dead);
        }
    }
}
