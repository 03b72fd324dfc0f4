using UnityEngine;

namespace CustomJoystick
{
    public class FourWayController : MonoBehaviour
    {
        private Transform _mainCameraTransform;


        /// <summary>
        ///     These are the unit vectors that the analog stick will be mapped to.  They should be the four directions
        ///     that your character can move.
        /// </summary>
        private readonly Vector3[] directionalVectors = new Vector3[]
        {
            Vector3.forward,
            Vector3.back,
            Vector3.right,
            Vector3.left
        };

        private void Awake()
        {
            _mainCameraTransform = Camera.main.transform;
        }

        private void Update()
        {
            var movementVector = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0,
                CnControls.CnInputManager.GetAxis("Vertical"));
            // Near-zero input is ignored, so a resting stick does not snap the move to forward.
            if (movementVector.sqrMagnitude < 0.00001f)
            {
                return;
            }

            var bestMatchingVector = directionalVectors[0];
            var highestDotProduct = Vector3.Dot(movementVector, bestMatchingVector);

            for (var i = 1; i < directionalVectors.Length; i++)
            {
                var rightDot = Vector3.Dot(movementVector, directionalVectors[i]);

                // Ties go to the later vector, so an exact diagonal such as (1,0,1) picks right
                // over forward.
                if (rightDot < highestDotProduct)
                    continue;
                bestMatchingVector = directionalVectors[i];
                highestDotProduct = rightDot;
            }

            // TransformDirection maps the stick from camera-local to world space.
            var movementDirection = _mainCameraTransform.TransformDirection(bestMatchingVector);
            movementDirection.y = 0;
            // Flattening and normalizing gives a length of 1, so the speed is 1 unit per second
            // whatever the stick strength.
            movementDirection.Normalize();

            transform.position += movementDirection * Time.deltaTime;
        }
    }
}
