/*
 * Switches the given AI on while an object named CarMainTrigger is inside this trigger and off
 * when it leaves.
 */
using UnityEngine;

public class flyTrigger : MonoBehaviour {
	
	public AiBase ai;

	void Start () {
	
	}
	

	void Update () {
	
	}
	
	public void OnTriggerEnter(Collider collider){
		if(collider.gameObject.name == "CarMainTrigger"){
			ai.isStartAI = true;
		}
	}

	public void OnTriggerExit(Collider collider){
		if(collider.gameObject.name == "CarMainTrigger"){
			ai.isStartAI= false;
		}
	}
}
