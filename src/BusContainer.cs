/*
 * Keeps one scene-wide list of NPC passengers on the bus, reachable through the static instance
 * that Awake assigns.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusContainer : MonoBehaviour {

	public static BusContainer singleton;

	public List<NPCPersonControl> inbusPersons = new List<NPCPersonControl>();

	public PeoplePrefabLoader peoplePrefabLoader;
	// Use this for initialization
	public void Awake () {
		singleton = this;
	}

	public NPCPersonControl GetRandomInBusPerson()
	{
		// The integer Random.Range excludes its upper bound, so the index is always valid, but an
		// empty list makes the access throw.
		int index = Random.Range(0, inbusPersons.Count);
		NPCPersonControl person = inbusPersons[index];
		inbusPersons.RemoveAt(index);
		return person;
	}
}
