/*
 * Abstract base for the wandering NPC scripts. It holds the movement and decision fields that
 * subclasses share, caches the player's car in init, and offers aiOnGround to tilt the body onto
 * the ground below. Subclasses supply the per-frame behaviour through doAi, walk, idle, Vigilant
 * and animatorTest; the shown subclasses declare their own Start and call init themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AiBase : MonoBehaviour
{
    public LayerMask layer;
    public Animator animator;
    public float VerticalValue = 0.5f;
    public float HorizontalValue;
    public CharacterController cc;
    public Vector3 direction;
    public  Transform wantPositon;

    /// <summary>
    /// Exclusive upper bound passed to Random.Range in DinosaurAINpc.thinking: 3 allows run, walk
    /// and idle, and 2 allows only run and walk.
    /// </summary>
    public int thinkNum = 3;
    public DinosaurStates startState = DinosaurStates.run;
    public int num;
    public DinosaurStates state;
    public float speed = 0.5f;
    public float speedScale = 1.5f;
    public Vector3 positionY;
    public float angle;
    public Quaternion oldRotation;
    public List<Transform> wantPositions = new List<Transform>();
    public bool isStartAI;
    public float wantDistance = 0.5f;
    public float thinkTime = 10f;
    /// <summary>
    /// 警戒距离
    /// </summary>
    public float securityDistance = 3f;
    /// <summary>
    /// 车
    /// </summary>
    protected RCCCarControllerV2 car;

    public bool dangering;

    void Start()
    {
        init();
    }

    protected void init()
    {
        car = CarParkGameRule.single.userCar;
    }


    // Update is called once per frame
    void Update()
    {
    }

    public void aiOnGround()
    {
        Ray ray = new Ray(transform.position, Vector3.down);
        RaycastHit hit;
        // Casts straight down up to 100 units against layer only. Setting up to the hit normal
        // tilts the body, then the Y rotation is turned back to the yaw read just before.
        if (Physics.Raycast(ray, out hit, 100.0f, layer))
        {
            float angle = transform.rotation.eulerAngles.y;
            transform.up = hit.normal;
            // reset Y angle
            transform.Rotate(0, -(transform.rotation.eulerAngles.y-angle), 0, Space.Self);
        }
    }



    public abstract void animatorTest(float speed, Vector3 direction);
    public abstract void doAi();
    public abstract void walk();
    public abstract void idle();
    public abstract void Vigilant();






}
