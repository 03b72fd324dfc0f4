/*
 * Tilts this object to the ground normal below it, then turns it about world Y so its heading from
 * before the tilt is kept.
 */
using UnityEngine;

public class OnGround : MonoBehaviour {

	public LayerMask layer;

	void Start () {
	
	}

	void Update () {
	
	}

	[ContextMenu("OnGround")]
	public void setGround(){
		Ray ray = new Ray(transform.position,Vector3.down);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray,out hitInfo,100,layer)){
			Vector3 up = hitInfo.normal;
			var y =transform.rotation.eulerAngles.y;
			
			transform.up = up;
			
			transform.Rotate(0,-(transform.eulerAngles.y-y),0,Space.World);
		}
	}
}
