// Stand-in for the Unity engine: the base Object (null semantics of destroyed objects, Destroy, Instantiate, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal int m_id = ++s_nextId;
        internal bool m_destroyed;
        internal string m_name = "";

        /// <summary>
        /// Reading the name of a destroyed object still returns its stored name in this stub,
        /// whereas Unity throws a MissingReferenceException.
        /// </summary>
        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_name;
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        public override int GetHashCode() => m_id;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && m_destroyed;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null), bn = ReferenceEquals(b, null);
            if (an && bn) return true;
            if (bn) return a.m_destroyed;
            if (an) return b.m_destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.m_destroyed;

        // ---- destroying ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
            Engine.destroyQueue.Add((obj, Time.s_time + Math.Max(0f, t)));
        }
        public static void DestroyObject(Object obj) => Destroy(obj, 0f);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // For a child object this stub marks its root as kept, whereas Unity applies
            // DontDestroyOnLoad only to root objects and logs a warning for others.
            if (go) go.transform.root.gameObject.m_keep = true;
        }

        // ---- finding ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = Find(typeof(T), false);
            var r = new T[list.Count];
            for (int i = 0; i < r.Length; i++) r[i] = (T)list[i];
            return r;
        }
        public static Object FindObjectOfType(Type type) { var l = Find(type, true); return l.Count > 0 ? l[0] : null; }

        static List<Object> Find(Type type, bool first)
        {
            var r = new List<Object>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                else foreach (var c in go.m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) r.Add(c);
                if (first && r.Count > 0) break;
            }
            return r;
        }

        // ---- instantiating ----
        public static Object Instantiate(Object original) => Clone(original, null, false, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, false, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldStays, bool posGiven, Vector3 pos, Quaternion rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo is null)
            {
                var plain = (Object)s_memberwise.Invoke(original, null);
                plain.m_destroyed = false;
                plain.m_id = ++s_nextId;
                map[original] = plain;
                CopyFields(original, plain, map, 0);
                plain.m_name = original.m_name + "(Clone)";
                return plain;
            }
            var root = CloneTree(srcGo, map);
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map, 0);
                else if (kv.Key is Transform t) ((Transform)kv.Value).CopyPose(t);
            root.m_name = srcGo.m_name + "(Clone)";
            Transform rt = root.transform, st = srcGo.transform;
            if (posGiven) { if (parent) rt.SetParentSilent(parent); rt.position = pos; rt.rotation = rot; }
            else if (parent && !worldStays) rt.SetParentSilent(parent);
            else { rt.position = st.position; rt.rotation = st.rotation; if (parent) rt.SetParent(parent, true); }
            root.RegisterTree();
            Engine.Activate(root);
            if (original is GameObject) return root;
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_name, false, src.transform is RectTransform);
            go.m_activeSelf = src.m_activeSelf; go.m_tag = src.m_tag; go.layer = src.layer;
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).m_enabled = b.m_enabled;
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.m_children)
                CloneTree(child.gameObject, map).transform.SetParentSilent(go.transform);
            return go;
        }

        static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly HashSet<Type> s_core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject) };

        static bool IsEngineType(Type t) => t.Namespace is not null && t.Namespace.StartsWith("UnityEngine");

        // Copies what Unity serializes: every field of engine types; public or [SerializeField] fields of script types.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var k = src.GetType(); k is not null && k != typeof(object) && !s_core.Contains(k); k = k.BaseType)
            {
                bool engine = IsEngineType(k);
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !IsSerialized(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsInterface || t == typeof(object) || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsValueType || IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v is null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (v is Delegate del && del.Target is Object dt && map.TryGetValue(dt, out var to) && del.GetInvocationList().Length == 1)
                return Delegate.CreateDelegate(t, to, del.Method);
            if (t.IsValueType || v is string || v is Delegate || v is Type) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v; var nl = (IList)Activator.CreateInstance(t, src.Count);
                foreach (var e in src) nl.Add(CopyValue(e, map, depth));
                return nl;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return Activator.CreateInstance(t, v);
            if (depth < 7 && (IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false)))
            {
                var copy = s_memberwise.Invoke(v, null);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
