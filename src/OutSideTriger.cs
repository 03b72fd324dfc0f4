/*
 * Posts "OutSide" through the shared notification center when an object tagged "Player" enters
 * this trigger.
 */
using UnityEngine;

public class OutSideTriger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnDrawGizmos()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="Player")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "OutSide");
        }
    }
}
