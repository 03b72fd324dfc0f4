/*
 * Hands out boarding and alighting spots at random without reuse. Each draw moves a spot from its
 * free list to its used list, and nothing here moves spots back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PeoplePositions : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public List<Transform> emptyGetInPosition = new List<Transform>();
	public List<Transform> usedGetInPositionList = new List<Transform>();
	public List<Transform> emptyGetOffPosition = new List<Transform>();
	public List<Transform> usedGetOffPositionList = new List<Transform>();

	public Transform RandomGetInPosition()
	{	
		
		Transform targetPosition = null;
		if(emptyGetInPosition.Count>0)
		{
			// Range(0, n*100) yields 0 to n*100−1, and the modulo folds that into 0 to n−1. For n
			// = 3, a draw of 250 gives index 1.
			targetPosition = emptyGetInPosition[UnityEngine.Random.Range(0, emptyGetInPosition.Count * 100) % emptyGetInPosition.Count];
			usedGetInPositionList.Add(targetPosition);
			emptyGetInPosition.Remove(targetPosition);
		}
		// Null once every spot has been handed out.
		return targetPosition;
	}

	public Transform RandomGetOffPosition()
	{	
		
		Transform targetPosition = null;
		if(emptyGetOffPosition.Count>0)
		{
			targetPosition = emptyGetOffPosition[UnityEngine.Random.Range(0, emptyGetOffPosition.Count * 100) % emptyGetOffPosition.Count];
			usedGetOffPositionList.Add(targetPosition);
			emptyGetOffPosition.Remove(targetPosition);
		}
		return targetPosition;
	}
}
