/*
 * Manages a parking lot's entrance and exit markers on the mini-map and tests whether a position
 * lies inside the lot. Awake takes the MiniMapPoint components from the entrance and exit and
 * disables them. Update destroys each marker once its door trigger reports open, or when that
 * trigger is missing. ToggleDoorTrigger switches the triggers and this component together, and
 * destroys both markers when switching off.
 */
using UnityEngine;

public class ParkingLotControl : MonoBehaviour
{
		public Transform[] rangeLimit;
		public Transform entrance;
		private MiniMapPoint entranceMiniMapPoint;
		public DoorTrigger entranceDoorTrigger;
		public Transform exit;
		private MiniMapPoint exitMiniMapPoint;
		public DoorTrigger exitDoorTrigger;

		public GameObject testRange;
	
		// Use this for initialization
		void Awake ()
		{
				// GetComponent yields null if the entrance has no MiniMapPoint; the toggle then
				// just returns false.
				entranceMiniMapPoint = entrance.GetComponent <MiniMapPoint> ();
				ToggleEntranceMiniMapPoint (false);
				exitMiniMapPoint = exit.GetComponent <MiniMapPoint> ();
				ToggleExitMiniMapPoint (false);
		}
	
		// Update is called once per frame
		public void Update ()
		{
				// Only the MiniMapPoint component is destroyed, not the entrance object. Unity's
				// null check treats a destroyed component as null, so later frames skip it.
				if (entranceDoorTrigger == null || (entranceDoorTrigger.inOpenFlag && entranceMiniMapPoint != null)) {
						DestroyEntranceMiniMap ();
				}
				if (exitDoorTrigger == null || (exitDoorTrigger.inOpenFlag && exitMiniMapPoint != null)) {
						DestroyExitMiniMap ();
				}
		}

		public void DestroyEntranceMiniMap ()
		{
				DestroyObjectMiniMapPoint (entranceMiniMapPoint);
		}

		public void DestroyExitMiniMap ()
		{
				DestroyObjectMiniMapPoint (exitMiniMapPoint);
		}
	
		private void DestroyObjectMiniMapPoint (MiniMapPoint targetMiniMapPoint)
		{
				if (targetMiniMapPoint != null) {
						DestroyObject (targetMiniMapPoint);
				}
		}
	
		public bool ToggleEntranceMiniMapPoint (bool targetFlag)
		{
				if (entranceMiniMapPoint != null) {
						entranceMiniMapPoint.enabled = targetFlag;
						return true;
				}
				return false;
		}

		public bool ToggleExitMiniMapPoint (bool targetFlag)
		{
				if (exitMiniMapPoint != null) {
						exitMiniMapPoint.enabled = targetFlag;
						return true;
				}
				return false;
		}

		public void ToggleDoorTrigger (bool targetFlag)
		{
				if (entranceDoorTrigger != null) {
						entranceDoorTrigger.enabled = targetFlag;
				}
				if (exitDoorTrigger != null) {
						exitDoorTrigger.enabled = targetFlag;
				}
				// Disabling this component also stops Update from removing markers.
				enabled = targetFlag;
				if (targetFlag == false) {
						if (entranceMiniMapPoint != null) {
								DestroyObject (entranceMiniMapPoint);
						}
						if (exitMiniMapPoint != null) {
								DestroyObject (exitMiniMapPoint);
						}
				}
		}
	
		public bool IsParkAreaInParkingLot (Transform targetTransform)
		{
				int index = 0;
				bool findResult = false;
				// rangeLimit is read in corner pairs (0,1), (2,3) and so on, stopping at the first
				// hit. With 5 entries, index 4 is never used.
				while (findResult == false && rangeLimit.Length >= index + 2) {
						findResult = IsInRangeWithCheck (targetTransform.position, rangeLimit [index].position, rangeLimit [index + 1].position);
						index += 2;
				}
				return findResult;
		}

		[ContextMenu ("TestParkingAreaRange")]
		public void TestParkingAreaRange ()
		{
				Debug.Log ("TestParkingAreaRange " + IsParkAreaInParkingLot (testRange.transform));
		}
	
		public bool IsInRangeWithCheck (Vector3 targetPosition, Vector3 downLeft, Vector3 upRight)
		{
				Vector3 tempDownLeft = downLeft;
				Vector3 tempUpRight = upRight;
		
				// The corners may be given in any order; min and max rebuild the rectangle, and y
				// is ignored. For example, (5,_,0) and (1,_,4) give x from 1 to 5 and z from 0 to
				// 4.
				tempDownLeft.x = Mathf.Min (downLeft.x, upRight.x);
				tempUpRight.x = Mathf.Max (downLeft.x, upRight.x);
				tempDownLeft.z = Mathf.Min (downLeft.z, upRight.z);
				tempUpRight.z = Mathf.Max (downLeft.z, upRight.z);
		
				// Points lying exactly on the border count as inside.
				if (targetPosition.x >= tempDownLeft.x && targetPosition.x <= tempUpRight.x) {
						if (targetPosition.z >= tempDownLeft.z && targetPosition.z <= tempUpRight.z) {
								return true;
						}
				}
				return false;
		}
}
