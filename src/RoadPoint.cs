using UnityEngine;
using GameDataEditor;

/// <summary>
/// Destroys itself on its first frame, so the merge below can only happen before Start.
/// </summary>
public class RoadPoint : MonoBehaviour {

	public RoadPoint next;

	void LoadCar()
	{
	}

	// Use this for initialization
	void Start () {
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDrawGizmos()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		
		// Inherits the other point's successor and removes that point, merging the two.
		if(next == null && other.GetComponent<RoadPoint>())
		{
			next = other.GetComponent<RoadPoint>().next;
			Destroy(other.gameObject);
		}
	}
}
