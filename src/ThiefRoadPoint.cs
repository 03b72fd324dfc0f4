/*
 * When a collider tagged "Thief" enters this trigger, increments RoadPointsIndex on that object's
 * normalRobberMove, so it heads for the next waypoint.
 */
using UnityEngine;

public class ThiefRoadPoint : MonoBehaviour {

    public int index;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Thief")
        {
            other.gameObject.GetComponent<normalRobberMove>().RoadPointsIndex++;
        }
    }
}
