// Stand-in for the Unity engine: layers, colliders as boxes, raycasts, trigger/collision messages, Rigidbody and CharacterController.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        static string[] s_names;
        // Unity's built-in layers plus the project's from Resources/ProjectSettings/TagsAndLayers.txt ("index name" lines).
        static string[] Names
        {
            get
            {
                if (s_names is not null) return s_names;
                var n = new string[32];
                n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
                var file = Path.Combine(Resources.Folder, "ProjectSettings", "TagsAndLayers.txt");
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        var t = line.Trim();
                        int sp = t.IndexOf(' ');
                        if (sp > 0 && int.TryParse(t.Substring(0, sp), out int i) && i >= 0 && i < 32) n[i] = t.Substring(sp + 1).Trim();
                    }
                return s_names = n;
            }
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? Names[layer] ?? "" : "";
        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 min { get => center - extents; set => SetMinMax(value, max); }
        public Vector3 max { get => center + extents; set => SetMinMax(min, value); }
        public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        public override string ToString() => "Center: " + center + ", Extents: " + extents;
    }

    public struct Ray
    {
        Vector3 m_Origin, m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
        public Vector3 origin { get => m_Origin; set => m_Origin = value; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
        public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
        public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// This stub always gives the collider's own transform, whereas Unity returns the transform
        /// of the attached Rigidbody when there is one.
        /// </summary>
        public Transform transform => collider is not null ? collider.transform : null;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider is not null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider is not null ? collider.gameObject : null;
    }

    public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }
    [Flags] public enum CollisionFlags { None = 0, Below = 4 }

    // Every collider is handled as a box in its object's local space (center, size), placed by the object's transform.
    public class Collider : Component
    {
        bool m_on = true;
        public bool enabled { get => m_on; set => m_on = value; }
        public bool isTrigger;
        internal virtual Vector3 BoxCenter => Vector3.zero;
        internal virtual Vector3 BoxSize => Vector3.one;

        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t is not null; t = t.m_parent) { var rb = t.gameObject.GetComponent<Rigidbody>(); if (rb is not null) return rb; } return null; }
        }

        public Bounds bounds
        {
            get
            {
                var t = transform; Vector3 c = BoxCenter, h = BoxSize * 0.5f;
                var b = new Bounds(t.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
                return b;
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 lo = BoxCenter - BoxSize * 0.5f, hi = BoxCenter + BoxSize * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = 0; float sign = 0f;
            for (int a = 0; a < 3; a++)
            {
                float oa = o[a], da = d[a];
                if (Math.Abs(da) < 1e-9f) { if (oa < lo[a] || oa > hi[a]) return false; continue; }
                float t1 = (lo[a] - oa) / da, t2 = (hi[a] - oa) / da;
                float s = -1f;
                if (t1 > t2) { (t1, t2) = (t2, t1); s = 1f; }
                if (t1 > tmin) { tmin = t1; axis = a; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0f || tmin > maxDistance) return false;
            var n = Vector3.zero; n[axis] = sign;
            hitInfo = new RaycastHit { point = ray.GetPoint(tmin), distance = tmin, normal = (t.rotation * n).normalized, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 BoxCenter => center;
        internal override Vector3 BoxSize => size;
    }

    // Wheels take no part in raycasts or contacts.
    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 BoxCenter => center;
        internal override Vector3 BoxSize => Vector3.one * (2f * radius);
    }

    public class Collider2D : Behaviour
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag;
        public bool useGravity = true, isKinematic;
        bool m_sleeping;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            m_sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / Math.Max(mass, 1e-6f)); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / Math.Max(mass, 1e-6f); break;
                default: velocity += force; break;
            }
        }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; m_sleeping = true; }

        /// <summary>
        /// Unlike Unity, this stub never applies gravity (useGravity and Physics.gravity are
        /// ignored), never stops a body at other colliders and never puts a body to sleep by
        /// itself; a body moves only by its velocity and spin.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (isKinematic || m_sleeping) return;
            if (drag > 0f) velocity *= Math.Max(0f, 1f - drag * dt);
            if (velocity != Vector3.zero) transform.position += velocity * dt;
            if (angularVelocity.sqrMagnitude > 1e-12f)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override Vector3 BoxCenter => center;
        internal override Vector3 BoxSize => new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius);

        // Moves the transform by the offset; nothing blocks it.
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            // Grounded here means only that the move was not upward, whereas Unity sets it only
            // when the controller actually touches something below.
            isGrounded = motion.y <= 0f;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
        // Moves by speed * deltaTime along the ground (the y part is ignored, as in Unity).
        public bool SimpleMove(Vector3 speed)
        {
            // Unity's SimpleMove also applies gravity, so the controller falls; this stub drops
            // the y part and adds no gravity, so height never changes.
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        // Every enabled collider but wheels; triggers are hit too (Unity 5's default).
        static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out var h, maxDistance)) hits.Add(h);
            // The hits are sorted nearest first in this stub, so RaycastAll returns them in order,
            // whereas Unity's RaycastAll gives no particular order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static List<Collider> Colliders() => Engine.Active<Collider>().FindAll(c => c.enabled && !(c is WheelCollider));

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(new Ray(origin, direction), maxDistance, layerMask).Count > 0;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = Cast(ray, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(ray, maxDistance, layerMask).ToArray();
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(new Ray(origin, direction), maxDistance, layerMask);

        // ---- the fixed step: rigidbodies move, then contacts are compared with the last step's ----
        static HashSet<(Collider, Collider)> s_triggers = new HashSet<(Collider, Collider)>(), s_collisions = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            s_triggers.Clear(); s_collisions.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        internal static void FixedStep(float dt)
        {
            foreach (var rb in Engine.Active<Rigidbody>()) rb.Integrate(dt);

            var cols = Colliders();
            var boxes = cols.ConvertAll(c => c.bounds);
            var rbs = cols.ConvertAll(c => c.attachedRigidbody);
            var triggers = new HashSet<(Collider, Collider)>();
            var collisions = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || (rbs[i] is not null && rbs[i] == rbs[j]) || !boxes[i].Intersects(boxes[j])) continue;
                    var key = a.m_id < b.m_id ? (a, b) : (b, a);
                    // Any overlapping pair with a trigger counts here, even two colliders without
                    // a Rigidbody or CharacterController, which Unity requires on at least one
                    // side; collision pairs count even when the only Rigidbody is kinematic, which
                    // gives no collision messages in Unity.
                    if (a.isTrigger || b.isTrigger) triggers.Add(key);
                    else if ((rbs[i] is not null || rbs[j] is not null) && !(a is CharacterController) && !(b is CharacterController)) collisions.Add(key);
                }
            Notify(s_triggers, triggers, "OnTrigger", false);
            Notify(s_collisions, collisions, "OnCollision", true);
            s_triggers = triggers; s_collisions = collisions;
        }

        static void Notify(HashSet<(Collider, Collider)> before, HashSet<(Collider, Collider)> now, string prefix, bool collision)
        {
            foreach (var p in now)
            {
                string msg = prefix + (before.Contains(p) ? "Stay" : "Enter");
                Send(p.Item1, p.Item2, msg, collision);
                Send(p.Item2, p.Item1, msg, collision);
            }
            foreach (var p in before)
                if (!now.Contains(p)) { Send(p.Item1, p.Item2, prefix + "Exit", collision); Send(p.Item2, p.Item1, prefix + "Exit", collision); }
        }

        // The message goes to the collider's object and to its rigidbody's object (scripts there, enabled or not).
        static void Send(Collider self, Collider other, string msg, bool collision)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            object arg = collision ? new Collision { collider = other } : other;
            var go = self.gameObject;
            Engine.SendToObject(go, msg, true, arg);
            var body = self.attachedRigidbody;
            if (body is not null && body.gameObject != go && body.gameObject.activeInHierarchy) Engine.SendToObject(body.gameObject, msg, true, arg);
        }
    }
}
