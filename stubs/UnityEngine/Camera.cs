// Stand-in for the Unity engine: Camera (main camera lookup and a plain perspective mapping of screen points).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        float m_aspect = -1f;
        public float aspect { get => m_aspect > 0f ? m_aspect : (float)Screen.width / Math.Max(1, Screen.height); set => m_aspect = value; }
        public void ResetAspect() { m_aspect = -1f; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in allCameras) if (c.gameObject.m_tag == "MainCamera") return c;
                return null;
            }
        }
        public static Camera current => main;
        public static Camera[] allCameras
        {
            get
            {
                var r = new List<Camera>();
                foreach (var go in Engine.objects)
                    if (!go.m_destroyed && go.activeInHierarchy)
                        foreach (var c in go.m_components) if (c is Camera cam && cam.enabled && !cam.m_destroyed) r.Add(cam);
                return r.ToArray();
            }
        }
        public static int allCamerasCount => allCameras.Length;

        float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Math.Max(1, Screen.width) * 2f - 1f, ny = position.y / Math.Max(1, Screen.height) * 2f - 1f;
            var t = transform;
            if (orthographic)
                return new Ray(t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize), t.forward);
            return new Ray(t.position, t.rotation * new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f));
        }
        public Ray ViewportPointToRay(Vector3 position) => ScreenPointToRay(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var l = Quaternion.Inverse(t.rotation) * (position - t.position);
            float sx = orthographic ? orthographicSize * aspect : l.z * TanHalf * aspect, sy = orthographic ? orthographicSize : l.z * TanHalf;
            if (Math.Abs(sx) < 1e-9f || Math.Abs(sy) < 1e-9f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, l.z);
            return new Vector3((l.x / sx + 1f) * 0.5f * Screen.width, (l.y / sy + 1f) * 0.5f * Screen.height, l.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var s = WorldToScreenPoint(position);
            return new Vector3(s.x / Math.Max(1, Screen.width), s.y / Math.Max(1, Screen.height), s.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = position.x / Math.Max(1, Screen.width) * 2f - 1f, ny = position.y / Math.Max(1, Screen.height) * 2f - 1f, z = position.z;
            var t = transform;
            var l = orthographic ? new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z) : new Vector3(nx * TanHalf * aspect * z, ny * TanHalf * z, z);
            return t.position + t.rotation * l;
        }
        public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
    }
}
