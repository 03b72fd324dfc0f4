/*
 * Sets an NPC car's target cruise speed from its distance to the player's car. NPCCarGuider then
 * eases its actual speed toward that value.
 */
using UnityEngine;

public class NPCSpeedControl : MonoBehaviour {
    Transform _target;
    /// <summary>
    /// Looks up the player's car once and caches it.
    /// </summary>
    public Transform target
    {
        get
        {
            if(_target == null)
            {
                _target = CarParkGameRule.single.userCar.transform;
            }
            return _target;
        }
    }
    public NPCCarGuider nPCCarGuider;

    public float keepDiatance = 20;

    public float maxSpeed = 20;

    public float changeFastSpeed = 100;

    public float changeSlowSpeed = 10;

    float nowDistance;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (target == null)
            return;

        SpeedControl();
	}

    public void SpeedControl()
    {
        // Reads _target directly, which the target getter in Update has already filled.
        nowDistance = Vector3.Distance(transform.position, _target.position);

        if (nowDistance <= keepDiatance)
        {
            // Within keepDiatance the speed ramps up. With changeFastSpeed 100 and a frame of 0.02
            // s, it gains 2 per frame and reaches 20 after 10 frames.
            nPCCarGuider.speed = Mathf.MoveTowards(nPCCarGuider.speed, maxSpeed, changeFastSpeed * Time.deltaTime);
        }
        else
        {
            nPCCarGuider.speed = Mathf.MoveTowards(nPCCarGuider.speed, 0, changeSlowSpeed * Time.deltaTime);
        }
    }
}
