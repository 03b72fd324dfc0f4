/*
 * Counts the colliders named ParkCube inside this trigger and remembers the last one to enter.
 */
using UnityEngine;

public class ParkTriger : MonoBehaviour {

	public int hitCount = 0;

	public Transform target;

	void	OnTriggerEnter(Collider other)
	{

		if (other.gameObject.name == "ParkCube")
		{
			hitCount++;
			target = other.transform;
		}
	}

	void	OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "ParkCube")
		{
			hitCount--;
			target = null;
		}
	}
}
