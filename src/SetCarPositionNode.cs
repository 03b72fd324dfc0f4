/*
 * Mission step that puts a car at this node's transform. For an NPC it activates the game rule's
 * NPC car, moves it here and completes in the same frame. For the player car it waits until the
 * car exists, places it three units above the node, zeroes its motion and disables its wheel
 * colliders. Reset, invoked 0.02 s later, turns the wheels back on, zeroes motion again and
 * completes. In free mode, completion stores the player car's position and rotation in the game
 * rule.
 */
using UnityEngine;

public class SetCarPositionNode : MissionNode {
    public GameObject view;
    private RCCCarControllerV2 userCar;
    private Rigidbody userCarRigidbody;
    WheelCollider[] wheelColliders;
    public bool isNPC;
    #region override 
    public override void GetExData()
    {
        base.GetExData();
        RegisterValue<bool>(isNPC, "isNPC");
    }

    public override void MissionInit()
    {
        base.MissionInit();
        // The node's view object is hidden when the mission initialises.
        view.SetActive(false);      
    }
    bool startDoonce = true;
    public override void MissionStart()
    {      
        // startDoonce keeps the base MissionStart from running more than once, even if
        // MissionStart is called again.
        if (startDoonce)
        {
            base.MissionStart();
            startDoonce = false;

        }

    
    }
    #endregion

    bool doOnce = true;
    public void Update()
    {
        if (isActive)
        {
            // This branch does not check doOnce, so it repeats every frame for as long as isActive
            // stays true.
            if (isNPC)
            {
                CarParkGameRule.single.NPCCar.gameObject.SetActive(true);

                CarParkGameRule.single.NPCCar.transform.position = transform.position;
                CarParkGameRule.single.NPCCar.transform.eulerAngles = transform.eulerAngles;
                MissionComplete();
                doOnce = false;
            }
            else if (CarParkGameRule.single.userCar != null && doOnce)
            {
                doOnce = false;
                userCar = CarParkGameRule.single.userCar;
                userCarRigidbody = userCar.GetComponent<Rigidbody>();

                // The body is made kinematic while its transform is written, and CarSetNotMove
                // switches it back in the same frame.
                userCarRigidbody.isKinematic = true;   
              
                userCar.transform.eulerAngles = transform.eulerAngles;
                userCar.transform.position = new Vector3(
                    transform.position.x ,
                    transform.position.y+3f,
                    transform.position.z 
                    );
                CarSetNotMove();
              
              

            }


        }
     
    }

    void CarSetNotMove()
    {
        userCarRigidbody.angularVelocity = Vector3.zero;
        userCarRigidbody.velocity = Vector3.zero;
        userCarRigidbody.isKinematic = false;
       
        wheelColliders = userCar.GetComponentsInChildren<WheelCollider>();
        for (int i = 0; i < wheelColliders.Length; i++)
        {
            wheelColliders[i].enabled = false;
        }
        // Reset is invoked by name and relies on wheelColliders and userCarRigidbody having been
        // filled here.
        Invoke("Reset", 0.02f);

    }

    public void Reset()
    {      
        for (int i = 0; i < wheelColliders.Length; i++)
        {
            wheelColliders[i].enabled = true;
        }
      
         userCarRigidbody.angularVelocity = Vector3.zero;
        userCarRigidbody.velocity = Vector3.zero;
        MissionComplete();
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
        // The stored pose is always the player car's, even when this node placed the NPC car, so
        // userCar must exist in free mode.
        if (ModeInfo.GetSingleton().IsInFreeMode())
        {
            CarParkGameRule.single.StorePosition(CarParkGameRule.single.userCar.transform.position,CarParkGameRule.single.userCar.transform.eulerAngles);
        }
    }
}
