/*
 * Picks one candidate stop point at random and renames it "CarStartPoint". It moves that point
 * beside this object's root, activates it and destroys the other candidates. initInAwake decides
 * whether this runs in Awake or in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class RandomStopPosition : MonoBehaviour {
    public List<GameObject> stopPoints;
    public bool initInAwake = false;
    void Awake()
    {
        if(initInAwake)
        {
            RandomStopPoint();
        }
    }
    // Use this for initialization
	public void Start () {
        if(!initInAwake)
        {
            RandomStopPoint();
        }
	}

    [ContextMenu("RandomStopPoint")]
    public void RandomStopPoint()
    {
        Debug.Log("RandomStopPoint "+Time.time);
        // Null entries are removed first so the random index always lands on an existing object.
        ExtensityMethod.ClearNullItem(ref stopPoints);
        if (stopPoints.Count > 0)
        {
            // The int Random.Range leaves out its upper bound, so any point can be chosen.
            int index = Random.Range(0, stopPoints.Count);
            GameObject chosenPoint = stopPoints[index];
            chosenPoint.name = "CarStartPoint";
            chosenPoint.transform.parent = transform.root.parent;
            chosenPoint.SetActive(true);
            // The chosen point is removed from the list before the loop so it escapes the destroy
            // pass. With 4 points and index 1, the other 3 are destroyed.
            stopPoints.RemoveAt(index);

            for (int i = 0; i < stopPoints.Count; i++)
			{
                ExtensityMethod.DestroyObject(stopPoints[i]);
			}
        }
    }
}
