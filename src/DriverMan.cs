/*
 * Drives the animation from the horizontal cross-platform axis each frame. Positive input
 * cross-fades to "DriveTurnRight", negative to "DriveTurnLeft" and zero to "IdleDrive"; at most
 * one of the three checks matches a given reading.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
public class DriverMan : MonoBehaviour {
    private Animator animator;

    float oldAxis = 0;
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

        if(CrossPlatformInputManager.GetAxis("Horizontal")>0)
        {
            // Checking the current state keeps the 0.1 second cross-fade from being restarted on
            // every frame once that state is playing.
            if(!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnRight"))
            {
                animator.CrossFade("DriveTurnRight", 0.1f);
            }
        }
        if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnLeft"))
            {
                animator.CrossFade("DriveTurnLeft", 0.1f);
            }
        }
        if (CrossPlatformInputManager.GetAxis("Horizontal") == 0)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("IdleDrive"))
            {
                animator.CrossFade("IdleDrive", 0.1f);
            }
        }
        oldAxis = CrossPlatformInputManager.GetAxis("Horizontal");
	}
}
