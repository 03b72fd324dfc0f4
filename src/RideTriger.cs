/*
 * Lets a player get in or out of car. V starts a fade naming DoRide, but only while something is
 * inside the trigger; C starts a fade naming DoUnRide at any time. Each method sets the car's
 * VehicleController.isCanUse and posts RideCar or UnRideCar with this component in the payload.
 */
using UnityEngine;
using System.Collections;

public class RideTriger : MonoBehaviour {
	public GameObject car;
	public bool havePeople;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(havePeople && Input.GetKeyDown(KeyCode.V))
		{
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
		// When the car has no VehicleController the flag is skipped, but UnRideCar is still
		// posted.
		if(car.GetComponent<VehicleController>())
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
	
	void OnTriggerEnter(Collider other)
	{
		havePeople = true;
	}
	
	void OnTriggerExit(Collider other)
	{
		havePeople = false;
	}
}
