/*
 * Scene data for one bus stop: the `list` transforms are the walking route that GetOnBusNode sends
 * boarding passengers along.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusRoadInfo : MonoBehaviour {

    public Transform[] list;

    public Transform[] NPCPosition;

    public List<NPCPersonControl> NPCs;

    public NPCPersonControl nowPresent;

    public NPCPersonControl nowGuard1;

    public NPCPersonControl nowGuard2;
    // Use this for initialization
    void Start () {
        
    }

}
