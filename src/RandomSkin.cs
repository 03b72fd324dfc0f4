/*
 * Picks a random material from targetMaterialList at Start. It puts that material into every
 * listed renderer slot that holds the material now in use. The first swap replaces sourceMaterial;
 * after that, nowUsedMaterial records the last material applied, so the next pick replaces it.
 * GetRendererList collects renderers from this object and all its children, including inactive
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomSkin : MonoBehaviour
{
		public Material sourceMaterial;
		public Material randomMaterial;
		public Material nowUsedMaterial;
		public List<Material> targetMaterialList = new List<Material> ();
		public List<Renderer> targetRendererList = new List<Renderer> ();
		
		public void Start ()
		{
				RandomSkip ();
		}

		[ContextMenu ("RandomSkip")]
		public void RandomSkip ()
		{
				// With an empty targetMaterialList, Count is 0 and the modulo throws a
				// divide-by-zero error.
				randomMaterial = targetMaterialList [Random.Range (0, targetMaterialList.Count * 100) % targetMaterialList.Count];
				ReplaceWheelMaterial ();
		}

		[ContextMenu ("ReplaceWheelMaterial")]
		public void ReplaceWheelMaterial ()
		{
				for (int i = 0; i < targetRendererList.Count; i++) {
						if (targetRendererList [i] != null) {
								Material[] mArray = targetRendererList [i].sharedMaterials;
								if (nowUsedMaterial == null) {
										ReplaceMaterialArray (ref mArray, sourceMaterial, randomMaterial);
								} else {
										ReplaceMaterialArray (ref mArray, nowUsedMaterial, randomMaterial);
								}
								targetRendererList [i].sharedMaterials = mArray;
						}
				}
				// If a renderer had no slot matching the material being replaced, it keeps its old
				// material even though this record moves on.
				nowUsedMaterial = randomMaterial;
		}
	
		[ContextMenu ("GetRendererList")]
		public void GetRendererList ()
		{
				targetRendererList.Clear ();
				targetRendererList.AddRange (gameObject.GetComponentsInChildren<Renderer> (true));
		}
	
	
		public static void ReplaceMaterialArray (ref Material[] current, Material old, Material targetNew)
		{
				for (int i = 0; i < current.Length; i++) {
						// Slots are matched by reference; slots holding other materials stay
						// unchanged.
						if (old == current [i]) {
								current [i] = targetNew;
						}
				}
		}
}
