// Stand-in for the Unity engine: Camera (main camera lookup and a plain perspective mapping of screen points).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        float Aspect => (float)Screen.width / Math.Max(1, Screen.height);

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main => Engine.Active<Camera>().Find(c => c.enabled && c.gameObject.m_tag == "MainCamera");

        float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Math.Max(1, Screen.width) * 2f - 1f, ny = position.y / Math.Max(1, Screen.height) * 2f - 1f;
            return new Ray(transform.position, transform.rotation * new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f));
        }
    }
}
