// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (Invoke, coroutines).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject => m_go;
        public Transform transform => m_go?.m_transform;
        internal override string GetName() => m_go is not null ? m_go.m_name : m_name;
        internal override void SetName(string value) { if (m_go is not null) m_go.m_name = value ?? ""; else m_name = value ?? ""; }
        public string tag { get => m_go.tag; set => m_go.tag = value; }

        public T GetComponent<T>() => m_go.GetComponent<T>();
        public T[] GetComponents<T>() => m_go.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();

        public void SendMessage(string methodName) => m_go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (!(this is MonoBehaviour mb) || mb.m_destroyed || m_go is null) return;
                if (value) Engine.Enable(mb); else Engine.Disable(mb);
            }
        }
    }

    // Scripts. Messages (Awake, Start, Update ...) are found by name on the script's own type; none is declared here.
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_live;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        /// <summary>
        /// A repeat rate at or below zero is clamped to zero here, and the invoke then fires once
        /// every frame; Unity instead rejects a repeat rate that is not above 0.00001 by throwing
        /// an exception.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, Math.Max(0f, repeatRate));
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Pick(Engine.Methods(GetType(), methodName), false, null, out var args);
            if (m is null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r;
            try { r = m.Invoke(this, args); }
            catch (System.Reflection.TargetInvocationException ex) { Engine.Fail(this, methodName, ex.InnerException ?? ex); return null; }
            return r is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
        }

        public void StopCoroutine(Coroutine routine) { if (routine is not null && ReferenceEquals(routine.m_owner, this)) routine.m_done = true; }
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.m_method == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        public static void print(object message) => Debug.Log(message);
    }
}
