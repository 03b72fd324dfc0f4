/*
 * Applies a car's saved look and handling from game data to shared body and wheel materials. When
 * canfresh is true at Awake, it refreshes once and subscribes to three notifications. The full
 * refresh loads the nowpaint and nowwheel textures and sets steering and top speed, while the two
 * Temp handlers preview tempwheel or temppaint alone.
 */
using UnityEngine;
using GameDataEditor;

public class PartyBus : MonoBehaviour {

	public Material body;
	public Material wheel;

	public GameObject[] borads;

	public GameObject[] boradHolders;

	public Transform lan;


	public GameObject nowConnetBody;

	public string CarName = "car1";
	public Vector3 FirstPositon =new Vector3(0.21f,-0.15f,-0.13f);

	
	public bool canfresh = true;
	// Use this for initialization
	void Awake()
	{
		// With canfresh false nothing is subscribed and every handler returns at once, so the
		// materials keep their current textures.
		if(!canfresh)
			return;
		FreashPartyBusSurface();
		NotificationCenter.DefaultCenter.AddObserver(this,"FreashPartyBusSurface");
		NotificationCenter.DefaultCenter.AddObserver(this,"FreashPartyBusSurface_Temp_Wheel");
		NotificationCenter.DefaultCenter.AddObserver(this,"FreashPartyBusSurface_Temp_Color");

	}

	public void FreashPartyBusSurface()
	{
		if(!canfresh)
			return;

		GDECarData data;
		Main.Singleton().GetGameDate().TryGetCustom(CarName,out data);
		
		
		if (data != null)
		{
			// Texture names resolve under Resources/CarTex.
			Texture paintTexture = (Texture)Resources.Load("CarTex/" + data.nowpaint.resouce);
			body.SetTexture("_MainTex", paintTexture);

			Texture wheelTexture = (Texture)Resources.Load("CarTex/" + data.nowwheel.resouce);
			
			
			wheel.SetTexture("_MainTex", wheelTexture);
			
			if (gameObject.GetComponent<RCCCarControllerV2>() != null)
			{
				// Stats grow linearly with the upgrade level: a handl of 30, a handlAdd of 2 and a
				// nowLevel of 3 give a steer angle of 36.
				gameObject.GetComponent<RCCCarControllerV2>().steerAngle = data.handl + data.nowLevel * data.handlAdd;
				gameObject.GetComponent<RCCCarControllerV2>().maxspeed = data.speed + data.nowLevel * data.speedAdd;
			}
		}
	}

	public void FreashPartyBusSurface_Temp_Wheel()
	{
		
		if(!canfresh)
			return;
		
		GDECarData data;
		Main.Singleton().GetGameDate().TryGetCustom(CarName,out data);
		
		
		if (data != null)
		{
			
			
			Texture wheelTexture = (Texture)Resources.Load("CarTex/" + data.tempwheel.resouce);
			
			
			wheel.SetTexture("_MainTex", wheelTexture);
			
		}
		

	}

	public void FreashPartyBusSurface_Temp_Color()
	{
		
		if(!canfresh)
			return;
		
		GDECarData data;
		Main.Singleton().GetGameDate().TryGetCustom(CarName,out data);
		
		
		if (data != null)
		{
			
			
			Texture paintTexture = (Texture)Resources.Load("CarTex/" + data.temppaint.resouce);
			body.SetTexture("_MainTex", paintTexture);

		}
		
	}

}
