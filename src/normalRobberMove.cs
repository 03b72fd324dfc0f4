/*
 * Moves a thief through RoadPoints with a CharacterController while isReadyToWalk is set, always
 * aiming at the point selected by RoadPointsIndex. ThiefRoadPoint triggers advance that index.
 * Boosting adds speedPlus and shows the effect object. OnCrash plays sounds, stops walking,
 * detaches targetPosition and moves the thief toward it. After 0.1 s, CheckTarget turns the thief
 * round and sets the animator, and one second later it hides the thief and stops all robbers.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class normalRobberMove : MonoBehaviour {

    public List<Transform> RoadPoints;
    public int RoadPointsIndex=0;

    public float moveSpeed=1;
    public float oldSpeed=1;

    public bool isReadyToWalk=false;
    public bool isReadyToFly = false;


    public Vector3 targetPoint;

    public string ParkCompleteSendMessge = "MissionComplete";

    public float force = 5f;

    public CharacterController cc;
    public Animator anim;

    public Transform targetPosition;
    public string TargetName;

    public float timer;
    [Space]
    public bool isBoosting;
    public float speedPlus = 10;
    public float boostTime = 2f;
    public bool hasChecked = false;
    public float flyTime = 0.15f;
    void Awake()
    {
        // The effect starts hidden and only appears while isBoosting is set.
        if (effect)
        {
            effect.SetActive(false);
        }
    }

	// Use this for initialization
	void Start () {

        Debug.Log("RoadPoint Length :" + RoadPoints.Count);

        TargetName = targetPosition.gameObject.name;

        // oldSpeed keeps a copy of the moveSpeed that was set before Start.
        oldSpeed = moveSpeed;
        cc = GetComponent<CharacterController>();
        anim = GetComponent<Animator>();
	}


    void Update()
    {
        if (isReadyToWalk)
        {
            WalkToTarget();
        }
            
        if (isReadyToFly)
        {
            // Covers a fifth of the remaining gap each frame, so the motion depends on frame rate;
            // after three frames about 51% of the gap remains.
            transform.position = Vector3.Lerp(transform.position, targetPosition.position, 0.2f);
        }
    }

    public void WalkToTarget()
    {
        if (RoadPointsIndex < RoadPoints.Count)
        {
            targetPoint = RoadPoints[RoadPointsIndex].position;
            // Uses the thief's own height for the target, so LookAt only turns it horizontally.
            targetPoint = new Vector3(targetPoint.x, transform.position.y, targetPoint.z);
            transform.LookAt(targetPoint);
            if (isBoosting)
            {
                if (effect != null)
                {
                    effect.SetActive(true);
                }      
                // SimpleMove takes a speed per second and applies gravity itself, so no deltaTime
                // factor is needed.
                cc.SimpleMove(transform.forward * (moveSpeed + speedPlus));
            }
            else
            {
                if (effect)
                {
                    effect.SetActive(false);
                }        
                cc.SimpleMove(transform.forward * moveSpeed);
            }
        }
        else
        {
            // Past the last waypoint, this message is logged every frame while walking stays on.
            Debug.Log("The thief is already in the end point");
        }
    }

    public GameObject effect;

    /// <summary>
    /// 被汽车撞到
    /// </summary>
    public void OnCrash()
    {
        MasterAudio.PlaySound("cashaudio");

        DOVirtual.DelayedCall(0.2f, () =>
        {
            MasterAudio.PlaySound("hanjiao");

        });
       

        isReadyToWalk = false;
        // Detaching keeps targetPosition fixed in the world, so it does not move with the thief
        // while the thief flies toward it.
        targetPosition.parent = null;
        isReadyToFly = true;
        Invoke("CheckTarget", 0.1f);
    }

    void OnTriggerEnter(Collider other)
    {
       
    }

    public void CheckTarget()
    {
        isReadyToFly = false;
        // Turns the thief 180 degrees before the animator value is set.
        transform.Rotate(transform.up, 180);
        anim.SetInteger("cash", 2);
        DOVirtual.DelayedCall(1, () =>
        {
            gameObject.SetActive(false);
            ThiefRoadContorller._instance.StopallRobbers();
        });
    }



}
