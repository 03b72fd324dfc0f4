/*
 * Both gizmo callbacks forward to DrawGizmos, whose body is empty.
 */
using UnityEngine;
using DG.Tweening;

public class PeoplePoint : MonoBehaviour {

	private void OnDrawGizmos()
	{
		DrawGizmos(false);
	}

	private void OnDrawGizmosSelected()
	{
		DrawGizmos(true);
	}

	private void DrawGizmos(bool selected)
	{
	}
}
