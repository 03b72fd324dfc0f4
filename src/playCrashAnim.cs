/*
 * Handles the player car hitting a thief. The first Thief-tagged trigger snaps the car onto the
 * thief's road segment, stops it and crashes the thief. After 1.5 s the camera switches and Update
 * spawns the overhead view; policePointDelay later, that view is destroyed, the thief counts are
 * updated, the robbers are restarted, and the mission is checked when none remain. hasCheckThief
 * blocks further crashes until then.
 */
using UnityEngine;
using DG.Tweening;

public class playCrashAnim : MonoBehaviour {

	public float policePointDelay = 2f;//定义俯视角度的延迟时间（要等逃犯车爆炸）。
	public float fixRate = 5f;//这个是算出位置在矫正的基础上再修改的校准系数。

	public Transform policePosition;//传入值：警察俯视镜头的位置（作为参考系，层级需要平级于碰撞对象）
	public GameObject AnimPrefab;//传入值：警察俯视视角

	public bool isReadyToPlay;//是否开始播放俯视视角
	public GameObject policePoint;//新建的警察俯视视角

	public bool hasCheckThief;
	public normalRobberMove CrashThief;
	public Vector3 StartPosition;
	public Vector3 EndPosition;
	public Vector3 roadVector3;
	public Vector3 carVector3;
	public float cosNum;
	public Vector3 targetVector3;
	public Vector3 targetPosition;

	
	// Update is called once per frame
	void Update () {
		if (isReadyToPlay) {//撞上之后equal True
			isReadyToPlay = false;//播放开始之后马上设置为false

			GetComponent<Rigidbody> ().velocity = Vector3.zero;
			GetComponent<RCCCarControllerV2> ().canControl = false;

			// policePoint keeps this instance until the second delayed call destroys it.
			policePoint = Instantiate (AnimPrefab, policePosition.position, Quaternion.Euler (transform.eulerAngles)) as GameObject;
		}
	}

	//这块使用小偷所在路的信息来校准车的位置。
	//关键代码：找到该小偷所在的路段，计算车在这条路上的投影位置并校准，然后让小偷播放碰撞动画。
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Thief"&&!hasCheckThief) {
			UITween.ShowTween ("crashMask");

			hasCheckThief = true;

			CrashThief = other.GetComponent<normalRobberMove> ();
			FixPosition ();
			print ("Crash object:   " + other.gameObject.name);

			//警车碰撞之后，设置为自己的碰撞速度为0，关闭转向。
			GetComponent<Rigidbody> ().velocity = Vector3.zero;
			// Update stops the car again when isReadyToPlay is set 1.5 s later.
			GetComponent<RCCCarControllerV2> ().canControl = false;
			//小偷被碰撞，使用小偷的脚本执行碰撞动画。
			other.gameObject.GetComponent<normalRobberMove> ().OnCrash ();
			other.gameObject.GetComponent<normalRobberMove>().cc.enabled = false;

			DOVirtual.DelayedCall (1.5f, () =>
				{
					if(CarParkGameRule.single.userCar.gameObject.name.Contains("car8") == true){
						CarParkGameRule.single.followCamera.ChangeCameraByName("Camera6");
					}else{
						CarParkGameRule.single.followCamera.ChangeCameraByName("Camera2");
					}
					isReadyToPlay = true;
					
				});
			// The false argument is DOTween's ignoreTimeScale, so this call follows
			// Time.timeScale, unlike the 1.5 s call above.
			DOVirtual.DelayedCall (1.5f + policePointDelay, () =>
			                       {
				Destroy (policePoint);
				print ("policePoint has been destoryed");
				hasCheckThief = false;

				CarParkGameRule.single.ThiefNum--;
				CarParkGameRule.single.ThiefCatch++;
				ThiefRoadContorller._instance.RunAllRobbers();

				if (CarParkGameRule.single.ThiefNum == 0) {
					CarParkGameRule.single.CheckMission ();
				}

			}, false);
		}
	}

	public void FixPosition(){//在碰撞瞬间将自己的坐标校准到被撞击的Road上
		// Before its first waypoint or past its last, the thief is taken to be on the nearest road
		// segment.
		int pointIndex = Mathf.Clamp (CrashThief.RoadPointsIndex, 1, CrashThief.RoadPoints.Count - 1);
		// Clamping needs at least two road points. With five points, an index of 0 uses points 0
		// and 1, and an index of 7 uses points 3 and 4.
		StartPosition = CrashThief.RoadPoints [pointIndex - 1].transform.position;
		EndPosition = CrashThief.RoadPoints [pointIndex].transform.position;
		roadVector3 = EndPosition - StartPosition;
		carVector3 = transform.position - StartPosition;
		cosNum = Vector3.Dot (roadVector3.normalized, carVector3.normalized);
		float distance = Vector3.Distance (transform.position, StartPosition);
		// Distance times cosine is the scalar projection of the car offset onto the road. It is
		// not limited to the segment and is negative behind StartPosition. Example: a road from
		// (0,0,0) to (10,0,0) with the car at (4,0,3) gives distance 5, cos 0.8, projection 4 and
		// target (4,0,0).
		float projection = distance * cosNum;
		targetVector3 = roadVector3.normalized * projection;
		targetPosition = targetVector3 + StartPosition;
		// With fixRate 5, the example car ends at x = -1. The offset is applied on world x only,
		// and y keeps the car's own height.
		transform.position = new Vector3 (targetPosition.x - fixRate , transform.position.y, targetPosition.z);//向左偏移即可
	} 
}
