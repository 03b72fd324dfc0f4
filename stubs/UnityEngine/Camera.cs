// Stand-in for the Unity engine: Camera (main camera lookup and a plain perspective mapping of screen points).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f;
        public bool orthographic;
        float m_aspect = -1f;
        public float aspect { get => m_aspect > 0f ? m_aspect : (float)Screen.width / Math.Max(1, Screen.height); set => m_aspect = value; }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in allCameras) if (c.gameObject.m_tag == "MainCamera") return c;
                return null;
            }
        }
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

        float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Math.Max(1, Screen.width) * 2f - 1f, ny = position.y / Math.Max(1, Screen.height) * 2f - 1f;
            var t = transform;
            if (orthographic)
                return new Ray(t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize), t.forward);
            return new Ray(t.position, t.rotation * new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f));
        }
    }
}
