/*
 * At Start, clears null entries, removes up to keepCount random objects from targetList to spare
 * them, then destroys every object left in the list.
 */
using UnityEngine;
using ExtensityMethodLibrary;
using System.Collections.Generic;

public class RandomDestroy : MonoBehaviour
{
		public int keepCount;
		public List<GameObject> targetList = new List<GameObject> ();
		public void Start ()
		{
				RandomDestroyObject ();
		}

		[ContextMenu ("RandomDestroyObject")]
		private void RandomDestroyObject ()
		{
				ExtensityMethodLibrary.ExtensityMethod.ClearNullItem<GameObject> (ref targetList);
				for (int i = 0; i < keepCount && targetList.Count > 0; i++) {
						// Range excludes its maximum, so with Count 3 it gives 0 to 299, and %3
						// turns that into an index from 0 to 2.
						targetList.RemoveAt (Random.Range (0, targetList.Count * 100) % targetList.Count);
				}
				for (int i = 0; i < targetList.Count; i++) {
						if (targetList [i] != null) {
								targetList [i].DestroyObject ();
						}
				}
		}
}
