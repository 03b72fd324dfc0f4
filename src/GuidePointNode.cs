/*
 * Acts as a mission checkpoint whose marker object is hidden at init, shown on start and hidden
 * again on completion. While the node is active, its transform sits in either the main or the
 * other target list of the in-game mission. A ParkCube collider entering an active node completes
 * it, after first passing the hit to an attached GuideNodeReward. In free mode, completion also
 * counts the checkpoint and stores the user car's position and rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuidePointNode : MissionNode
{
    public GameObject view;
    public bool isOther = false;

    // Use this for initialization
    void Awake()
    {
        // Red marks the secondary kind of target, set once in Awake before any mission call.
        if (isOther)
        {
            view.GetComponent<MiniMapPoint>().uiColor = Color.red;
            view.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<bool>(isOther, "isOther");
    }

    public override void MissionInit()
    {
        base.MissionInit();

        view.SetActive(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();

        view.SetActive(true);

        if (isOther)
            CarParkGameRule.single.ingameMission.othertarget.Add(transform);
        else
            CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
    }

    public override void MissionComplete()
    {
        view.SetActive(false);

        base.MissionComplete();
        if (isOther)
            CarParkGameRule.single.ingameMission.othertarget.Remove(transform);
        else
            CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
        if (ModeInfo.GetSingleton().IsInFreeMode())
        {
            CarParkGameRule.single.freeModeCheckPointNumber++;
            CarParkGameRule.single.StorePosition(CarParkGameRule.single.userCar.transform.position, CarParkGameRule.single.userCar.transform.eulerAngles);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (isActive == false)
            return;
        if (other.gameObject.name == "ParkCube")
        {
            // BusEnter runs before MissionComplete, so its own isActive check runs before
            // completion takes effect.
            if (GetComponent<GuideNodeReward>() != null)
                GetComponent<GuideNodeReward>().BusEnter(other);
            MissionComplete();
        }
    }
}
