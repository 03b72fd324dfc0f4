/*
 * When a Player-tagged collider enters the trigger, the hidden doll appears and both thief meshes
 * are hidden.
 */
using UnityEngine;

public class dollheck : MonoBehaviour {
	public GameObject doll;
	public SkinnedMeshRenderer thief1;
	public SkinnedMeshRenderer thief2;
	// Use this for initialization
	void Start () {
		doll.SetActive (false);
	}

	void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.tag == "Player") {
			doll.SetActive (true);
			thief1.enabled = false;
			thief2.enabled = false;
		}
	}
}
