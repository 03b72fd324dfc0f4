// Stand-in for the Unity engine: GameObject (components, active state, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true, m_keep, m_asset, m_registered;
        internal string m_tag = "Untagged";
        /// <summary>
        /// A plain field that takes any value here; Unity's layer property accepts only 0 to 31 and
        /// logs an error for other values.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, false) { }
        public GameObject(string name, params Type[] components) : this(name, true, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (var t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }
        internal GameObject(string name, bool register, bool rect)
        {
            m_name = name ?? "";
            m_transform = rect ? new RectTransform() : new Transform();
            Attach(m_transform);
            if (register) RegisterTree();
        }

        internal void Attach(Component c)
        {
            c.m_go = this;
            m_components.Add(c);
            if (m_registered && c is MonoBehaviour mb) Engine.behaviours.Add(mb);
        }

        internal void RegisterTree()
        {
            if (!m_registered)
            {
                m_registered = true;
                Engine.objects.Add(this);
                foreach (var c in m_components) if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
            }
            foreach (var ch in m_transform.m_children) ch.gameObject.RegisterTree();
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && !m_destroyed && !m_asset && (m_transform.m_parent is null || m_transform.m_parent.gameObject.activeInHierarchy);
        internal bool IsAsset => m_asset || (m_transform.m_parent is not null && m_transform.m_parent.gameObject.IsAsset);
        // Active up the hierarchy, where a prefab asset counts by its own flags (for component searches).
        internal bool ActiveForSearch => m_activeSelf && (m_transform.m_parent is null || m_transform.m_parent.gameObject.ActiveForSearch);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            Engine.HierarchyChanged(this, was);
        }

        /// <summary>
        /// Any string is accepted here and null becomes Untagged; Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value ?? "Untagged"; }

        // ---- components ----
        public T GetComponent<T>() { foreach (var c in m_components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in m_components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { var l = new List<T>(); Children(l, includeInactive, true); return l.Count > 0 ? l[0] : default; }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Children(l, includeInactive, false); return l.ToArray(); }

        void Children<T>(List<T> into, bool includeInactive, bool first)
        {
            if (!includeInactive && !ActiveForSearch) return;
            foreach (var c in m_components) if (c is T t) { into.Add(t); if (first) return; }
            foreach (var ch in m_transform.m_children)
            {
                var g = ch.gameObject;
                if (includeInactive || g.m_activeSelf) g.Children(into, includeInactive, first);
                if (first && into.Count > 0) return;
            }
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_transform; t is not null; t = t.m_parent)
                if (t.gameObject.ActiveForSearch) { var c = t.gameObject.GetComponent<T>(); if (c is not null) return c; }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_transform;
            if (type == typeof(RectTransform)) { if (!(m_transform is RectTransform)) m_transform.BecomeRect(); return m_transform; }
            if (type is null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req is not null && GetComponent(req) is null) AddComponent(req);
            var comp = (Component)Activator.CreateInstance(type, true);
            Attach(comp);
            if (comp is MonoBehaviour mb && m_registered) Engine.Added(mb);
            return comp;
        }

        // ---- messages ----
        public void SendMessage(string methodName) => Message(methodName, false, null, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, object value) => Message(methodName, true, value, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, SendMessageOptions options) => Message(methodName, false, null, options, false);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Message(methodName, true, value, options, false);
        public void SendMessageUpwards(string methodName) => Message(methodName, false, null, SendMessageOptions.RequireReceiver, true);
        public void SendMessageUpwards(string methodName, object value) => Message(methodName, true, value, SendMessageOptions.RequireReceiver, true);
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => Message(methodName, false, null, options, true);
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => Message(methodName, true, value, options, true);

        // To this object only, or (upwards) to it and each of its parents.
        void Message(string methodName, bool hasArg, object value, SendMessageOptions options, bool upwards)
        {
            var targets = new List<GameObject>();
            for (var t = m_transform; t is not null; t = upwards ? t.m_parent : null) targets.Add(t.gameObject);
            bool any = false;
            foreach (var g in targets)
                if (g.activeInHierarchy) any |= Engine.SendToObject(g, methodName, hasArg, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (name is null) return null;
            bool rootOnly = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.m_destroyed || go.m_name != parts[0] || !go.activeInHierarchy) continue;
                if (rootOnly && go.m_transform.m_parent is not null) continue;
                var t = parts.Length == 1 ? go.m_transform : go.m_transform.Find(string.Join("/", parts.Skip(1)));
                if (t is not null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
