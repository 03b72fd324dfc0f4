/*
 * Every half second, after a half-second delay, casts one unit down and sets the parent's Inwater
 * to whether the hit is on the Water layer; no hit leaves it unchanged.
 */
using UnityEngine;

public class WaterFix : MonoBehaviour {

	public LayerMask layer;
	
	private AnimalAINpcWater aiNpcWater;

	void Start () {
		aiNpcWater = transform.parent.GetComponent<AnimalAINpcWater>();

		InvokeRepeating("fixWater",0.5f,0.5f);
	}

	public void fixWater(){
		Ray ray = new Ray(transform.position,Vector3.down);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray,out hitInfo,1,layer)){
			if(hitInfo.transform.gameObject.layer == LayerMask.NameToLayer("Water")){
				aiNpcWater.Inwater = true;
			}else {
				aiNpcWater.Inwater = false;
			}
		}
	}
}
