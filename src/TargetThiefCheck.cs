/*
 * When the assigned thief object enters this trigger, calls CheckTarget on its normalRobberMove
 * component.
 */
using UnityEngine;

public class TargetThiefCheck : MonoBehaviour {
    public GameObject thief;
    private void OnTriggerEnter( Collider other )
    {
        if( other.gameObject == thief )
        {
            other.gameObject.GetComponent<normalRobberMove>().CheckTarget( );
        }
    }


}
