/*
 * Turns AI on for this object while the collider named CarMainTrigger is inside its trigger, and
 * off when that collider leaves. On entry it first calls MakePositions.setRandomDinosaur if that
 * component's hasCreate is still false.
 */
using UnityEngine;

public class AITrigger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == "CarMainTrigger") { 
            if(!GetComponent<MakePositions>().hasCreate) {
                GetComponent<MakePositions>().setRandomDinosaur();
            }
            GetComponent<MakePositions>().setStartAI(true);
        }
           
    }

    public void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.name == "CarMainTrigger")
            GetComponent<MakePositions>().setStartAI(false);
    }


}
