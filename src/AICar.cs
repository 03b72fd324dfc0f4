/*
 * Drives the car along a linked chain of RoadPoint targets: Update turns it toward the current
 * point and moves on to the next one, while FixedUpdate pushes it forward at a fixed speed.
 */
using UnityEngine;

public class AICar : MonoBehaviour {
    public RoadPoint point;
    Vector3 oldRotation;
    Vector3 saveangle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (point == null)
        {
            return;
        }
        // LookAt only reads the heading; the old rotation is put back, so the turn is capped at
        // 100 degrees per second about the vertical axis.
        oldRotation = transform.eulerAngles;
       
        transform.LookAt(point.transform);
        saveangle = transform.eulerAngles;
        transform.eulerAngles = oldRotation;
        saveangle.x = 0;
        saveangle.z = 0;

        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(saveangle), 100 * Time.deltaTime);
        if (Vector3.Distance(transform.position, point.transform.position) < 3)
        {
            point = point.next;
        }
	}

    void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * 10;
        GetComponent<Rigidbody>().AddForce(-transform.up * 10000);
    }


   
}
