/*
 * On Awake it puts a copy of replaceObj at the same position, rotation and parent, then destroys
 * this object.
 */
using UnityEngine;

public class Replace : MonoBehaviour {

	public GameObject replaceObj;

	// Use this for initialization
	void Awake () {
		Debug.Log("xdcfds");
		GameObject replacement = (GameObject)Instantiate(replaceObj,transform.position,transform.rotation);
		replacement.transform.parent = transform.parent;
		Destroy(gameObject);
	}
}
