/*
 * Moves the object along its local z to fit it into a parking area of a given length, using half
 * the gap between that length and currentLength scaled by the local z scale.
 */
using UnityEngine;

public class RandomBarrierCar : MonoBehaviour
{
		public float currentLength;
		public float targetParkAreaLength;

		public void AdjustParkingAreaBarrierCarPosition (float busParkingAreaLength)
		{
				targetParkAreaLength = busParkingAreaLength;
				AdjustParkingAreaBarrierCarPosition ();
		}
	
		[ContextMenu ("AdjustParkingAreaBarrierCarPosition")]
		private void AdjustParkingAreaBarrierCarPosition ()
		{
				if (currentLength > 0 && targetParkAreaLength > 0) {
						// With an area of 10, a length of 4 and a scale of 1, this moves the
						// object by -3 in local z.
						transform.Translate (0, 0, -(targetParkAreaLength - currentLength * transform.localScale.z) / 2);
				}
		}
}
