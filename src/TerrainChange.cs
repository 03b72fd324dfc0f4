using UnityEngine;
using System.Collections.Generic;
using System;

public class TerrainChange : MonoBehaviour
{
	public GameObject FallingTreePrefab;

	private List<TreeInstance> TreeInstances;
	
	// Use this for initialization
	void Start () {
		TreeInstances = new List<TreeInstance>(Terrain.activeTerrain.terrainData.treeInstances);
		Debug.Log("Tree Instances:" + TreeInstances.Count);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {

			DateTime time = DateTime.Now;

			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Clicks on anything farther than 10 units are ignored.
			if (Physics.Raycast(ray, out hit, 10)) {
				// Only hits on the active terrain's collider, matched by name, are handled.
				if (hit.collider.name != Terrain.activeTerrain.name) {
					return;
				}
				// SampleHeight is measured from the terrain's own height, so that is added back.
				float terrainHeight = Terrain.activeTerrain.SampleHeight(hit.point) + Terrain.activeTerrain.transform.position.y;
				// A hit at or below the ground height plus 0.01 is the ground itself. Only hits
				// above it are taken as a tree.
				if (hit.point.y <= terrainHeight+0.01f) {
					return;
				}
				TerrainData terrainData = Terrain.activeTerrain.terrainData;
				TreeInstance[] trees = terrainData.treeInstances;
				float minDistance = float.MaxValue;
				Vector3 position = new Vector3();
				int treeIndex = 0;
				for (int i = 0; i < trees.Length; i ++) {
					TreeInstance ins = trees[i];
					// Tree positions are normalized 0..1 over the terrain, so they are scaled by
					// terrain size and offset by the terrain position to get world space.
					Vector3 pos = Vector3.Scale(ins.position, terrainData.size) +  Terrain.activeTerrain.transform.position;
					float distance = Vector3.Distance(pos, hit.point);
					if (distance < minDistance) {
						minDistance = distance;
						treeIndex = i;
						position = pos;
					}
				}
				TreeInstance newTree = new TreeInstance();
				// The replacement uses prototype 6, so the terrain needs at least seven tree
				// prototypes.
				newTree.prototypeIndex = 6;
				newTree.position = trees[treeIndex].position;
				newTree.color = new Color(1, 1, 1);
				newTree.lightmapColor = new Color(1, 1, 1);
				// Appending before RemoveAt keeps treeIndex pointing at the clicked tree. The list
				// is then written back whole.
				TreeInstances.Add(newTree);
				TreeInstances.RemoveAt(treeIndex);
				terrainData.treeInstances = TreeInstances.ToArray();

				float[,] terrainHeights = terrainData.GetHeights(0, 0, 0, 0);
				terrainData.SetHeights(0, 0, terrainHeights);

				Instantiate(FallingTreePrefab, position, Quaternion.identity);

				Debug.Log(DateTime.Now-time);
			}
		}
	}
}
