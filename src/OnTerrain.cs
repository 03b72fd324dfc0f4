/*
 * Marks a point with a green gizmo sphere. setOnTerrain moves it 0.5 units above the first layer
 * hit within 100 units below, or failing that above, and logs an error if neither ray hits.
 */
using UnityEngine;

public class OnTerrain : MonoBehaviour {

	public LayerMask layer;

	void Start () {
	
	}

	void Update () {

	}

	void OnDrawGizmos(){
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(this.transform.position,1);
	}

	public void setOnTerrain(){
		Ray ray = new Ray(transform.position,new Vector3(0,-1,0));
		RaycastHit hitInfo ;
		if(Physics.Raycast(ray,out hitInfo,100,layer)){
			transform.position = new Vector3(hitInfo.point.x,hitInfo.point.y+0.5f,hitInfo.point.z);
			
		}else {
			Ray ray1 = new Ray(transform.position,new Vector3(0,1,0));
			RaycastHit hitInfo1 ;
			if(Physics.Raycast(ray1,out hitInfo1,100,layer)){
				transform.position = new Vector3(hitInfo1.point.x,hitInfo1.point.y+0.5f,hitInfo1.point.z);
			}else {
				Debug.LogError("生成物体错误！！！");
			}
		}
	}
}
