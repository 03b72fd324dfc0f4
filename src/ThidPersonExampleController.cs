using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;

    public float MovementSpeed = 10;

    /// <summary>
    /// References are fetched on each enable, so a new main camera is picked up after re-enabling.
    /// </summary>
    private void OnEnable()
    {
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
    }

    public void Update()
    {
        var movementVector = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0f,
            CnControls.CnInputManager.GetAxis("Vertical"));
        var direction = Vector3.zero;

        // With no input, direction stays zero and facing is kept, so only gravity moves the
        // controller.
        if (movementVector.sqrMagnitude > 0.001f)
        {
            //transform input vector into world space so x and y are along the forward directions
            direction = _mainCameraTransform.TransformDirection(movementVector);
            
            //remove the y component to flatten vector to XZ plane
            direction.y = 0;
            
            //normalize it again to ensure length is 1
			direction.Normalize();
            
            _transform.forward = direction; 
        }

        // Gravity is added every frame, so the controller is always pushed down. Horizontal
        // movement is MovementSpeed units per second.
        direction = direction * MovementSpeed + Physics.gravity;

        _characterController.Move(direction * Time.deltaTime); 
    }
}
