/*
 * Spawns NPCs from prefab lists at random marker points scattered around this object. In the
 * editor, makePositions scatters num marker copies, setOnterrain drops each onto the ground
 * through its OnTerrain component, and clearPositions deletes them. setSelfOnTerrain grounds the
 * spawner itself. At runtime only a flying spawner acts by itself in Start, creating its NPCs and
 * setting them running. For the rest, NPCs exist only once setRandomDinosaur is called, and
 * setStartAI then switches them on or off.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MakePositions : MonoBehaviour {

	[Header("游戏中随机此区域生成npc的个数", order = 2)]

	[Header("-----------------------------------------------", order = 1)]
	public int npsNum =1;

	[Header("-----------------------------------------------", order = 1)]
	[Header("此位置生成的是否是飞行的npc，如果是飞行npc那么AI的触发范围和逻辑会发生变化",order = 2)]
	[Header("飞行动物生成随机点的范围调大，它不会因为玩家到附近才会触发，而是第一次生成一直寻路",order = 3)]
	public bool isFlyNpc;

	public GameObject randomPosition ;
	[Header("生成随机点的个数", order = 2)]
	[Header("-----------------------------------------------", order = 1)]
	public int num ;
	[Header("生成随机点的范围", order = 2)]
	[Header("-----------------------------------------------", order = 1)]
	public float region ;
	public LayerMask layer;
	
	/// <summary>
	/// Marker transforms made by makePositions; setRandomDinosaur hands this same list to every NPC
	/// as wantPositions.
	/// </summary>
	public List<Transform> positions = new List<Transform>();
	
	public List<GameObject> NPCS = new List<GameObject>(); 
	
	public List<GameObject>  waterNpcs = new List<GameObject>(); 

	public bool hasCreate;
	
	public bool isWaterNpc;
	
	/// <summary>
	/// NPCs created by setRandomDinosaur; setFlyStartAi and setStartAI act only on these.
	/// </summary>
	List<GameObject> npcs= new List<GameObject>();
	
	void Start () {
		if(isFlyNpc){
			setRandomDinosaur();
			
			setFlyStartAi();
			
		}
	}

	[ContextMenu("使自己贴近地面")] 
	public void setSelfOnTerrain(){
		Ray ray = new Ray(transform.position,new Vector3(0,-1,0));
		RaycastHit hitInfo ;
		if(Physics.Raycast(ray,out hitInfo,100,layer)){
			transform.position = new Vector3(hitInfo.point.x,hitInfo.point.y+0.5f,hitInfo.point.z);
		
		}else {
			// If nothing is within 100 units below, a ray upward is tried, so a spawner sunk under
			// the ground still lands on top, 0.5 units above the hit.
			Ray ray1 = new Ray(transform.position,new Vector3(0,1,0));
			RaycastHit hitInfo1 ;
			if(Physics.Raycast(ray1,out hitInfo1,100,layer)){
				transform.position = new Vector3(hitInfo1.point.x,hitInfo1.point.y+0.5f,hitInfo1.point.z);
			}else {
				Debug.LogError("生成物体错误！！！");
			}
		}
	}

	[ContextMenu("生成随机位置点")] 
	public void makePositions(){
		for (int i = 0; i < num; i++) {
			var pos = Instantiate(randomPosition);
			// Float Random.Range includes both ends, so with region 10 and this object at (100, 0,
			// 50) markers land in x 90 to 110 and z 40 to 60, at the spawner's height until
			// grounded.
			float x = Random.Range(-region,region);
			float z = Random.Range(-region,region);
			pos.transform.position = new Vector3(this.transform.position.x+x,this.transform.position.y,this.transform.position.z+z);
			pos.transform.parent = this.transform;
			positions.Add(pos.transform);
		}
	}

	[ContextMenu("使所有随机位置贴近地面")] 
	public void setOnterrain(){
		for (int i = 0; i < num; i++) {
			positions[i].GetComponent<OnTerrain>().setOnTerrain();
		}
	}

	[ContextMenu("清空随机点")] 
	public void clearPositions(){
		for (int i = 0; i < positions.Count; i++) {
			DestroyImmediate(positions[i].gameObject);
		}
		positions.Clear();
	}

	public  void setRandomDinosaur(){

		
		// Markers are drawn from a copy and removed once used, so in one call no two NPCs share a
		// marker while positions stays whole. npsNum must not exceed positions.Count, or the index
		// into the drained copy goes out of range.
		List<Transform> tempPositions = new List<Transform>();
		copyLists(tempPositions,positions);

		for (int i = 0; i < npsNum; i++) {
			GameObject dinosaur = null;
			if(isFlyNpc){
				dinosaur = Instantiate(NPCS[8]);
			}else {

				if (isWaterNpc) {
					int index = Random.Range(0, waterNpcs.Count);
					dinosaur = Instantiate(waterNpcs[index]);
				}
				else {
					int index = Random.Range(0, NPCS.Count);
					dinosaur = Instantiate(NPCS[index]);
				}
			}

			int tempIndex = Random.Range(0,tempPositions.Count);
			dinosaur.transform.position = new Vector3(tempPositions[tempIndex].transform.position.x,tempPositions[tempIndex].transform.position.y,tempPositions[tempIndex].transform.position.z);
			dinosaur.GetComponent<DinosaurAINpc>().wantPositions = positions;
			npcs.Add(dinosaur);
			tempPositions.Remove(tempPositions[tempIndex]);
		}
		hasCreate = true;
	}

	public void copyLists(List<Transform> target,List<Transform> source){
		for (int i = 0; i < source.Count; i++) {
			target.Add(source[i]);	
		}

	}

	public void setFlyStartAi(){
		for (int i = 0; i < npcs.Count; i++) {
			// Flying NPCs start in the run state with isStartAI off.
			npcs[i].GetComponent<DinosaurAINpc>().isStartAI = false;
			npcs[i].GetComponent<DinosaurAINpc>().state = DinosaurStates.run;
		}
	}

	public void setStartAI(bool isstart){
		if(!isFlyNpc){
			for (int i = 0; i < npcs.Count; i++) {
				npcs[i].GetComponent<DinosaurAINpc>().isStartAI = isstart;
				npcs[i].GetComponent<DinosaurAINpc>().state = DinosaurStates.walk;
				// The NPC object is shown or hidden along with its AI flag; flying spawners are
				// left untouched.
				npcs[i].SetActive(isstart);
			}
		}
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawCube(this.transform.position,Vector3.one);
	}
}
