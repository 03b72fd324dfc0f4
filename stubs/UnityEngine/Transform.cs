// Stand-in for the Unity engine: Transform and RectTransform with a real parent-child pose.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_lp;
        internal Quaternion m_lr = Quaternion.identity;
        internal Vector3 m_ls = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => m_lp; set => m_lp = value; }
        public Quaternion localRotation { get => m_lr; set => m_lr = value; }
        public Vector3 localScale { get => m_ls; set => m_ls = value; }
        public Vector3 localEulerAngles { get => m_lr.eulerAngles; set => m_lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent is null ? m_lp : m_parent.TransformPoint(m_lp);
            set => m_lp = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent is null ? m_lr : m_parent.rotation * m_lr;
            set => m_lr = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_parent is null ? m_ls : Vector3.Scale(m_parent.lossyScale, m_ls);

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

        // ---- hierarchy ----
        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_parent is not null) t = t.m_parent; return t; } }
        public int childCount => m_children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform p) { for (var t = this; t is not null; t = t.m_parent) if (ReferenceEquals(t, p)) return true; return false; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is not null && p.IsChildOf(this)) { Debug.LogError("Can't set the parent of " + name + " to one of its children."); return; }
            if (ReferenceEquals(p, m_parent)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            SetParentSilent(p);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p is not null ? p.lossyScale : Vector3.one;
                m_ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.HierarchyChanged(gameObject, was);
        }
        static float Div(float a, float b) => Math.Abs(b) < 1e-12f ? a : a / b;

        internal void SetParentSilent(Transform p)
        {
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
        }

        public Transform Find(string n)
        {
            if (n is null) return null;
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.m_children.Find(c => c.gameObject.m_name == part);
                if (t is null) return null;
            }
            return t;
        }
        [Obsolete] public Transform FindChild(string n) => Find(n);

        IList<Transform> Siblings()
        {
            if (m_parent is not null) return m_parent.m_children;
            return Engine.objects.FindAll(g => !g.m_destroyed && g.transform.m_parent is null && g.IsAsset == gameObject.IsAsset).ConvertAll(g => g.transform);
        }
        public int GetSiblingIndex() => Siblings().IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place in this stub, while Unity reorders root objects
            // within the scene.
            if (m_parent is null) return;
            var l = m_parent.m_children;
            l.Remove(this);
            l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);

        // ---- space conversions ----
        public Vector3 TransformPoint(Vector3 p)
        {
            var local = m_lp + m_lr * Vector3.Scale(m_ls, p);
            return m_parent is null ? local : m_parent.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = m_parent is null ? p : m_parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(m_lr) * (q - m_lp);
            return new Vector3(Div(v.x, m_ls.x), Div(v.y, m_ls.y), Div(v.z, m_ls.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        // ---- moving ----
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) m_lr = m_lr * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            var worldAxis = relativeTo == Space.Self ? TransformDirection(axis) : axis;
            rotation = Quaternion.AngleAxis(angle, worldAxis) * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        internal virtual void CopyPose(Transform src) { m_lp = src.m_lp; m_lr = src.m_lr; m_ls = src.m_ls; }

        // Turns this object's Transform into a RectTransform (as adding a RectTransform does in Unity).
        internal void BecomeRect()
        {
            var go = gameObject;
            var rt = new RectTransform();
            rt.CopyPose(this);
            rt.m_go = go;
            if (m_parent is not null) { int i = m_parent.m_children.IndexOf(this); m_parent.m_children[i] = rt; rt.m_parent = m_parent; }
            foreach (var c in m_children) c.m_parent = rt;
            rt.m_children.AddRange(m_children);
            m_children.Clear(); m_parent = null;
            go.m_components[go.m_components.IndexOf(this)] = rt;
            go.m_transform = rt;
            m_destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        // The position of the pivot relative to the anchors; kept as the local x/y position.
        public Vector2 anchoredPosition { get => new Vector2(m_lp.x, m_lp.y); set => m_lp = new Vector3(value.x, value.y, m_lp.z); }

        /// <summary>
        /// The offsets use Unity's formulas, but here anchoredPosition is the local position
        /// itself. In Unity the two differ whenever the anchors' reference point is away from the
        /// parent's pivot, so these values differ too.
        /// </summary>
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                var d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                var d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Vector2.Scale(d, pivot);
            }
        }

        // What the anchors add to sizeDelta: their spread over the parent's size.
        Vector2 AnchorSpan() => Vector2.Scale(m_parent is RectTransform p ? p.rect.size : Vector2.zero, anchorMax - anchorMin);

        public Rect rect
        {
            get
            {
                var size = sizeDelta + AnchorSpan();
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 s = sizeDelta, span = AnchorSpan();
            if (axis == Axis.Horizontal) s.x = size - span.x; else s.y = size - span.y;
            sizeDelta = s;
        }

        internal override void CopyPose(Transform src)
        {
            base.CopyPose(src);
            if (src is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
