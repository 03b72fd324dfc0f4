/*
 * Snaps an object onto the highest non-trigger surface within groundDetectOffset above or below
 * it, optionally tilting it to that surface. SetTOGround runs from Awake, Start or the context
 * menu, depending on the flags. It hides the object and measures through the instance overload,
 * which may tilt the transform, while the static overload does the raycast. The object is then
 * shown again at the found point plus upOffset.
 */
using UnityEngine;

/// <summary>
/// Set the ground position example.
/// </summary>
class SetGroundPositionExample : MonoBehaviour {
	/// <summary>
	/// 游戏物体接触的层
	/// </summary>
	public LayerMask groundLayer;

	/// <summary>
	/// 游戏物体接触的层在脚本开始运行是否生效
	/// </summary>
	public bool setTOGroundInAwake = false;

	/// <summary>
	/// 游戏物体接触的层在游戏中是否生效
	/// </summary>
	public bool setTOGroundStart = false;

	/// <summary>
	/// The set up direction.游戏物体是否有自己的指向
	/// </summary>
	public bool setUpDirection = false;

	/// <summary>
	/// 更加严格的判断是否和多个物体接触
	/// </summary>
	public bool checkGroudObject = false;

	/// <summary>
	/// 偏移的高度
	/// </summary>
	public int groundDetectOffset = 1;

	/// <summary>
	/// 离地面的距离
	/// </summary>
	public float upOffset = 0.05f;

	/// <summary>
	/// Last ground point found by SetTOGround, with upOffset included.
	/// </summary>
	public Vector3 groundPosiiton = Vector3.zero;
	public GroundPositionType positionType = GroundPositionType.Both;

	void Awake(){
		if(this.setTOGroundInAwake)
			this.SetTOGround();
	}

	void Start(){
		if(this.setTOGroundStart)
			this.SetTOGround();
	}

	public enum GroundPositionType{
		Higher,
		Lower,
		Both
	}

	[ContextMenu("SetTOGround")]
	public void SetTOGround(){
		// Deactivating first keeps the object's own colliders out of the raycast; it is
		// reactivated after the move.
		this.gameObject.SetActive(false);
		if(checkGroudObject){
			Collider sourceHitCollider = null;
			SetGroundPosition sourceSetGround = null;
			groundPosiiton = GetGroundPosition (this.gameObject.transform.position, out sourceHitCollider,positionType) + upOffset*Vector3.up;
			if(sourceHitCollider != null){
				sourceSetGround = sourceHitCollider.GetComponentInParent<SetGroundPosition>();
			}

			// When the surface hit belongs to an object with SetGroundPosition, that object is
			// grounded first and the point is measured again over its new placement.
			if(sourceSetGround != null){
				sourceSetGround.SetTOGround();
				groundPosiiton = GetGroundPosition (this.gameObject.transform.position, out sourceHitCollider,positionType) + upOffset*Vector3.up;
			}
		}
		else{
			groundPosiiton = GetGroundPosition (this.gameObject.transform.position,positionType) + upOffset*Vector3.up;
		}

		this.gameObject.transform.position = groundPosiiton;
		this.gameObject.SetActive(true);
	}
		
	public Vector3 GetGroundPosition(Vector3 sourcePosition,GroundPositionType targetPositionType = GroundPositionType.Both){
		Collider sourceHitCollider;
		return GetGroundPosition(sourcePosition,out sourceHitCollider,targetPositionType);
	}

	/// <summary>
	/// 获得下一个地面的坐标
	/// </summary>
	/// <returns>The ground position.</returns>
	/// <param name="sourcePosition">想要立刻放置的坐标</param>
	/// <param name="targetPositionType">目标坐标的状态，高于sourcePosition，低于sourcePosition，不限制</param>
	/// <param name="groundCollider">得到的地面</param>
	private Vector3 GetGroundPosition(Vector3 sourcePosition,out Collider groundCollider,GroundPositionType targetPositionType = GroundPositionType.Both){
		Vector3 normal = Vector3.zero;
		var retPosition = GetGroundPosition (sourcePosition, groundDetectOffset, groundLayer,ref normal,out groundCollider, targetPositionType);
		// The yaw is saved, up is set to the ground normal, then the object is spun about world Y
		// by the yaw change: a yaw of 30 that becomes 45 is turned by -15.
		if(setUpDirection){
			var oldYaw =transform.rotation.eulerAngles.y;

			transform.up = normal;

			transform.Rotate(0,-(transform.rotation.eulerAngles.y-oldYaw),0,Space.World);
		}

		return retPosition;
	}

	public static Vector3 GetGroundPosition(Vector3 sourcePosition,float detectOffset,int layerMask,out Collider hitCollider,GroundPositionType targetPositionType = GroundPositionType.Both){
		Vector3 normal = Vector3.zero;
		return GetGroundPosition (sourcePosition, detectOffset, layerMask,ref normal,out hitCollider, targetPositionType);
	}

	public static Vector3 GetGroundPosition(Vector3 sourcePosition,float detectOffset,int layerMask,ref Vector3 normal,out Collider hitCollider,GroundPositionType targetPositionType = GroundPositionType.Both){
		var result =sourcePosition;
		// The ray starts detectOffset above the source and runs 2*detectOffset down, so with
		// detectOffset 1 and source y 5 it covers y 6 down to 4.
		var stepHitInfoList = Physics.RaycastAll (sourcePosition+Vector3.up*detectOffset,-Vector3.up,2*detectOffset,layerMask);
		
		var curY = float.MinValue;
		Collider retCollider = null;

		foreach (var stepHitInfo in stepHitInfoList) {
			if(stepHitInfo.collider.isTrigger){
				continue;
			}
			if(targetPositionType != GroundPositionType.Both){
				// Higher drops hits below the source and Lower drops hits above it; a hit level
				// with the source passes either.
				if(targetPositionType == GroundPositionType.Higher && stepHitInfo.point.y < sourcePosition.y){
					continue;
				}
				if(targetPositionType == GroundPositionType.Lower && stepHitInfo.point.y > sourcePosition.y){
					continue;
				}
			}
			// The highest hit that passes the filters wins, a later one on ties. With no hit, the
			// source position is returned with a null collider and an unchanged normal.
			if(stepHitInfo.point.y >= curY){
				result = stepHitInfo.point;
				normal = stepHitInfo.normal;
				retCollider = stepHitInfo.collider;
				curY = stepHitInfo.point.y;
			}
		}

		hitCollider = retCollider;
		return result;
	}


}
