using UnityEngine;
using System.Collections;

/// <summary>
/// Switches between riding and leaving the car on the V and C keys (V only while someone is in the
/// trigger), fading the screen before each switch takes effect.
/// </summary>
public class GoUpTriger : MonoBehaviour {
	public GameObject car;
	public bool havePeople;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(havePeople && Input.GetKeyDown(KeyCode.V))
		{
			// DoRide runs from the fade callback, so the car is enabled only after the fade
			// reaches its midpoint.
			FadeEffect.DoFade(1,gameObject,"DoRide",0);
			MasterAudio.PlaySound("Ride");
		}

		if(Input.GetKeyDown(KeyCode.C))
		{
			FadeEffect.DoFade(1,gameObject,"DoUnRide",0);
			MasterAudio.PlaySound("Ride");
		}
	}

	void DoUnRide()
	{
		Hashtable hash = new Hashtable();
		hash.Add("RideCar",this);
		// The car stops taking input before listeners hear UnRideCar.
		car.GetComponent<VehicleController>().isCanUse = false;
		NotificationCenter.DefaultCenter.PostNotification(this,"UnRideCar",hash);

	}

	void DoRide()
	{
		car.GetComponent<VehicleController>().isCanUse = true;
		Hashtable hash = new Hashtable();
		hash.Add("RideCar",this);
		NotificationCenter.DefaultCenter.PostNotification(this,"RideCar",hash);
	}

	/// <summary>
	/// Any collider sets or clears the flag; with two overlapping colliders, the first exit clears
	/// it.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		havePeople = true;
	}

	void OnTriggerExit(Collider other)
	{
		havePeople = false;
	}
}
