/*
 * Runs a bus-boarding mission. MissionInit hides the park area, and MissionStart registers this
 * node as a main target, spawns waitPeopleCount people at random boarding spots and shows the park
 * area. Update waits until the player parks successfully, then ParkOK locks the car and pauses the
 * timer. NextPeople then sends people along the stop's route one at a time, nextPeopleTime seconds
 * apart. When the last person arrives, AllWalkOver hands control back and completes the mission.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GetOnBusNode : MissionNode
{
	// Use this for initialization
	public GetOnBusNode () {
		
	}

	public override void MissionInit()
	{
		base.MissionInit();
		parkArea.gameObject.SetActive(false);
	}

	PeoplePrefabLoader peoplePrefabLoader;

	public BusRoadInfo info;

	public int nowindex = 0;

	public ParkArea parkArea;

	public PeoplePositions peoplePositions;


	public override void MissionStart()
	{
		base.MissionStart();
		CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
		peoplePrefabLoader = BusContainer.singleton.peoplePrefabLoader;
		CreatePeople();
		parkArea.gameObject.SetActive(true);
	}

	public List<NPCPersonControl> getInList = new List<NPCPersonControl>();


	public float nextPeopleTime = 1.5f;

	public string cameraName = "RecieveGoods";

	public override void GetExData()
	{
		base.GetExData();
		// Exposes waitPeopleCount under this key so it can be set as extra mission data.
		RegisterValue(waitPeopleCount,"waitPeopleCount");
	}

	public int waitPeopleCount = 1;



	/// <summary>
	/// Needs peoplePrefabLoader, which MissionStart assigns just before calling this.
	/// </summary>
	public virtual void CreatePeople()
	{
		getInList.Clear();
		for(int i = 0;i < waitPeopleCount; i++)
		{
			var person = GameObject.Instantiate(peoplePrefabLoader.RandomDancePeoplePrefab().gameObject);
			// RandomGetInPosition returns null once its spots run out, so waitPeopleCount must not
			// exceed the number of free boarding spots.
			var pos = peoplePositions.RandomGetInPosition();
			person.transform.position = pos.position;
			person.transform.rotation = pos.rotation;
			getInList.Add(person.GetComponent<NPCPersonControl>());
		}


	}

	//创建一个人开始起
	private void NextPeople()
	{
		
		// Each person joins the bus container as soon as they start walking, not when they arrive.
		BusContainer.singleton.inbusPersons.Add(getInList[nowindex]);
		// The callbacks run later, after nowindex has moved on, so they capture this copy of the
		// index to find their own person.
		var lastIndex = nowindex;
		// Only the last person in getInList gets the callback that ends the mission. Reaching this
		// line requires at least one spawned person.
		if(nowindex<getInList.Count-1)
		{			
			getInList[nowindex].WalkToTarget(info.list,null,()=> {
				GetOnCarOver(getInList[lastIndex]);
			});
			nowindex ++;
			// The name-based Invoke makes this method run again, so one call to NextPeople chains
			// through the whole list.
			Invoke("NextPeople", nextPeopleTime);
		}
		else
		{			
			getInList[nowindex].WalkToTarget(info.list,null,()=> {
				
				Debug.Log("nowindex:"+lastIndex + "ReachTarget");
				GetOnCarOver(getInList[lastIndex]);

				AllWalkOver();
			});
		}
	}

    
    //上车 
    public void GetOnCarOver(NPCPersonControl _NPCPersonControl)
    {
		MasterAudio.PlaySound("Door");

		_NPCPersonControl.PlayAnimation("IdleStand",0.5f);
		// The person sinks 1 unit over 2 seconds and is then deactivated, once the delay matches
		// the tween length.
		_NPCPersonControl.transform.DOMoveY(-1,2f).SetRelative(true).SetEase(Ease.Linear);
		DOVirtual.DelayedCall(2f,()=>{
			_NPCPersonControl.gameObject.SetActive(false);
		});

    }

    //所有上车人开始走结束
    public virtual void AllWalkOver()
    {
        Debug.Log("Last People is over");
		UITween.HideTween("OpenBusDoor");
		CarParkGameRule.single.userCar.canControl = true;
		MissionComplete();
    }

	public  virtual void ParkOK(GameObject obj)
	{
		CarParkGameRule.single.ChangeCameraTo(cameraName);
		CarParkGameRule.single.userCar.canControl = false;
		CarParkGameRule.single.decreaseTime = false;
		// The parked target's BusRoadInfo must be set before NextPeople reads info.list.
		info = obj.GetComponent<BusRoadInfo>();
		UITween.HideTween("OpenBusDoor");
		NextPeople();
	}

	/// <summary>
	/// Makes ParkOK run only once, even though parkArea.succeed can stay true across frames.
	/// </summary>
	bool DoOnce = true;

	void Update()
	{
		if(isActive)
		{
			if(parkArea.succeed)
				if(DoOnce)
			{
				DoOnce = false;
				ParkOK(parkArea.center.target.gameObject);
				parkArea.gameObject.SetActive(false);
			}
		}
	}

	public override void MissionComplete()
	{
		UITween.ShowTween("MobileControl");
		CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
		CarParkGameRule.single.ChangeCameraToNormal();
		UITween.ShowTween("MobileControl");
		base.MissionComplete();
		CarParkGameRule.single.decreaseTime = true;
		CarParkGameRule.single.ResetButton();
	}
}
