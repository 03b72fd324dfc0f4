/*
 * Editor context-menu tool that randomises a level: the objects removed from missionlist and
 * finallist stay in the scene, startpoint moves to one remaining mission object and is raised 2.5
 * units, and every object still listed is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCreator : MonoBehaviour {

	public List<GameObject> missionlist;
	public List<GameObject> finallist;

	public Transform startpoint;

	public int number = 4;
	// Use this for initialization
	void Start () {
	}
	
	void Update () {
	
	}

	[ContextMenu("CreatLevel")]
	void CreartLevel()
	{
		for (int i = 0; i < number; i++)
		{
			// Needs more than number entries, otherwise the start pick below indexes an empty
			// list.
			missionlist.RemoveAt(UnityEngine.Random.Range(0,missionlist.Count));
		}

		int startIndex = UnityEngine.Random.Range(0,missionlist.Count);

		startpoint.position = missionlist[startIndex].transform.position;
		startpoint.rotation = missionlist[startIndex].transform.rotation;
		finallist.RemoveAt(UnityEngine.Random.Range(0,finallist.Count));

		startpoint.Translate(0,2.5f,0);


		foreach (GameObject obj in missionlist)
		{
			DestroyImmediate(obj);
		}

		foreach (GameObject obj in finallist)
		{
			DestroyImmediate(obj);
		}
	}
}
