/*
 * Each frame, a ray of unlimited length is cast along origin's forward axis. On a hit, target
 * moves to the hit point; with no hit, target stays where it was.
 */
using UnityEngine;

public class DynamicDOF : MonoBehaviour {
	public Transform origin;
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = new Ray (origin.transform.position, origin.transform.forward);
		RaycastHit hit;

		if (Physics.Raycast (ray, out hit, Mathf.Infinity))
		{
			Debug.DrawRay(origin.transform.position,origin.transform.forward,Color.cyan);
			// Both branches draw the same cyan debug ray. Only a hit moves target.
			target.transform.position = hit.point;
		} else {
			Debug.DrawRay(origin.transform.position,origin.transform.forward,Color.cyan);
		}
	}
}
