/*
 * When a collider whose root object is named "NPC" enters this trigger, calls Stop on the
 * NPCCarGuider of that root.
 */
using UnityEngine;

public class NPCExitTrigger : MonoBehaviour {
   void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.name== "NPC")
        {
            other.transform.root.GetComponent<NPCCarGuider>().Stop();
        }
    }
}
