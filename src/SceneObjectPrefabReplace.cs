/*
 * Holds a prefab reference and options, plus a helper that gives one transform another's name,
 * parent and local placement.
 */
using UnityEngine;

public class SceneObjectPrefabReplace : MonoBehaviour
{
		public GameObject targetPrefab;
		public bool usePrefabName = false;
	
		public bool ignoreLocalScale;

		private static void CopyTransformInfo (Transform source, Transform target, bool usePrefabName, bool ignoreLocalScale)
		{
				if (usePrefabName == false) {
						target.name = source.name;
				}		
				// Setting parent keeps the world transform and rewrites localScale. That is why
				// the scale is saved first: ignoreLocalScale can then restore it.
				Vector3 oldInitScale = target.localScale;
				target.parent = source.parent;
				target.localPosition = source.localPosition;
				target.localRotation = source.localRotation;
				if (ignoreLocalScale == false) {
						target.localScale = source.localScale;
				} else {
						target.localScale = oldInitScale;
				}
		}
}
