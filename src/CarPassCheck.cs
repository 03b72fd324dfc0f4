/*
 * Trigger that reports a player pass to the game rule once, then removes itself.
 */
using UnityEngine;

public class CarPassCheck : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            CarParkGameRule.single.CheckMission();
            Destroy(gameObject);
        }
    }

}
