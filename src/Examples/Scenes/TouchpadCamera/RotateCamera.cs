/*
 * Each frame turns OriginTransform about its own up axis by the horizontal input times
 * RotationSpeed degrees per second.
 */
using UnityEngine;
using CnControls;

namespace Examples.Scenes.TouchpadCamera
{
    public class RotateCamera : MonoBehaviour
    {
        public Transform OriginTransform;

        public float RotationSpeed = 15;

        public void Update()
        {
            var deltaX = CnInputManager.GetAxis("Horizontal");
            OriginTransform.Rotate(Vector3.up, deltaX*Time.deltaTime*RotationSpeed);
        }
    }
}
