/*
 * Switches a map between day and night looks by swapping materials on collected MeshRenderers and
 * toggling collected point lights. The two search commands walk the root hierarchy depth first to
 * fill mapRendererList and mapPointLightList. ChangeToDay and ChangeToNight act only on what those
 * lists hold, so the lists must be filled first. Materials pair by index: entry n of
 * nightMaterialList matches entry n of dayMaterialList.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialReplace : MonoBehaviour
{
		public Transform root;
		public string parentKeyStr;
		public List<Material> nightMaterialList = new List<Material> ();
		public List<Material> dayMaterialList = new List<Material> ();
		public List<MeshRenderer> mapRendererList = new List<MeshRenderer> ();
		public List<Light> mapPointLightList = new List<Light> ();

		void Start ()
		{
	
		}

		void Update ()
		{
	
		}

		[ContextMenu ("SearchChildrenTargetType")]
		public void SearchChildrenTargetType ()
		{
				if (root == null) {
						return;
				}
				mapRendererList.Clear ();
				SearchChildrenTargetType (root, ref mapRendererList);
		}
	
		public void SearchChildrenTargetType (Transform target, ref List<MeshRenderer> resultList)
		{
				for (int i = 0; i < target.childCount; i++) {
						Transform tempChild = target.GetChild (i);
						MeshRenderer tempMeshRenderer = tempChild.gameObject.GetComponent<MeshRenderer> ();
						if (tempMeshRenderer != null) {
								// The keyword is matched against the parent's name, not the
								// renderer's own object. An empty parentKeyStr accepts every
								// renderer.
								if (target.name.Contains (parentKeyStr) || string.IsNullOrEmpty (parentKeyStr)) {
										resultList.Add (tempMeshRenderer);
								}
						}
						// Recursion goes into every child whether or not it matched, so
						// descendants under non-matching parents are still searched.
						SearchChildrenTargetType (tempChild, ref resultList);
				}
		}
	
		[ContextMenu ("SearchChildrenPointLightTargetType")]
		public void SearchChildrenPointLightTargetType ()
		{
				if (root == null) {
						return;
				}
				mapPointLightList.Clear ();
				SearchChildrenPointLightTargetType (root, ref mapPointLightList);
		}
	
		public void SearchChildrenPointLightTargetType (Transform target, ref List<Light> resultList)
		{
				for (int i = 0; i < target.childCount; i++) {
						Transform tempChild = target.GetChild (i);
						Light tempLight = tempChild.gameObject.GetComponent<Light> ();
						// Only point lights are collected; lights of any other type are skipped.
						if (tempLight != null && tempLight.type == LightType.Point) {
								if (target.name.Contains (parentKeyStr) || string.IsNullOrEmpty (parentKeyStr)) {
										resultList.Add (tempLight);
								}
						}
						SearchChildrenPointLightTargetType (tempChild, ref resultList);
				}
		}
	
		[ContextMenu ("ChangeToDay")]
		public void ChangeToDay ()
		{
				ChangeTimeType (true);
		}
	
		[ContextMenu ("ChangeToNight")]
		public void ChangeToNight ()
		{
				ChangeTimeType (false);
		}
	
		private void ChangeTimeType (bool changeToDayTime)
		{
				for (int i = 0; i < mapRendererList.Count; i++) {
						if (mapRendererList [i] != null) {
								// The edited array is assigned back below, because only that
								// assignment applies the swap to the renderer.
								Material[] mArray = mapRendererList [i].sharedMaterials;
								if (changeToDayTime) {
										ReplaceMateriArray (ref mArray, nightMaterialList, dayMaterialList);
								} else {
										ReplaceMateriArray (ref mArray, dayMaterialList, nightMaterialList);
								}
								mapRendererList [i].sharedMaterials = mArray;
						}
				}
				// Day turns the point lights off and night turns them on.
				TogglePointLights (!changeToDayTime);
		}
	
		[ContextMenu ("TogglePointLightOn")]
		public void TogglePointLightOn ()
		{
				TogglePointLights (true);
		}

		[ContextMenu ("TogglePointLightOff")]
		public void TogglePointLightOff ()
		{
				TogglePointLights (false);
		}

		public void TogglePointLights (bool isToggleOn)
		{
				for (int i = 0; i < mapPointLightList.Count; i++) {
						if (mapPointLightList [i] != null) {
								// This toggles the light's whole GameObject, so any other
								// components on that object are switched along with it.
								mapPointLightList [i].gameObject.SetActive (isToggleOn);
						}
				}
		}
	
		public void ReplaceMateriArray (ref Material[] current, List<Material> old, List<Material> targetNew)
		{
				for (int i = 0; i < current.Length; i++) {
						if (old.Contains (current [i])) {
								// A slot holding nightMaterialList[2] becomes dayMaterialList[2].
								// Materials that appear in neither list are left alone. The target
								// list must be at least as long as the list being searched.
								current [i] = targetNew [old.IndexOf (current [i])];
						}
				}
		}
}
