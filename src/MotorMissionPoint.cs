/*
 * Sends both editor gizmo callbacks to DrawGizmos, passing whether the object is selected.
 */
using UnityEngine;

public class MotorMissionPoint : MonoBehaviour
{
		void OnDrawGizmos ()
		{
				DrawGizmos (false);
		}

		void OnDrawGizmosSelected ()
		{
				DrawGizmos (true);
		}

		void DrawGizmos (bool selected)
		{
		}
}
