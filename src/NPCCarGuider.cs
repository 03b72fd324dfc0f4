/*
 * Drives a kinematic NPC car along Curvy spline control points. Each frame Run steers toward the
 * target, snaps the car to the ground, and moves it at nowSpeed, which eases toward speed or
 * brakes for obstacles. Within 6 horizontal units of the target it advances to the next or
 * previous control point. At a spline end it branches to a random segment from TrafficPointInfo.
 * StartRun chooses the starting point and direction toward the "EndPoint" object, and
 * NPCSpeedControl sets speed from outside.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

public class NPCCarGuider : MonoBehaviour {

    /// <summary>
    /// Only run moves the car. A collision sets hit, which returns to run after hitSleepTime. pause
    /// holds until StartRun.
    /// </summary>
    public enum NpcCarState
    {
        run,hit,pause,
    }
    public CurvySplineSegment target;
    public Transform ray;
    public Transform ray2;
    /// <summary>
    /// Length of both forward obstacle rays.
    /// </summary>
    public float rayDistance = .5f;
    public float speed;
    public LayerMask groundLayer;
    public LayerMask barrierLayer;
    public NpcCarState state;
    public float hitSleepTime = 5f;
    public float nowSpeed;
    /// <summary>
    /// Acceleration, in units per second, while nowSpeed moves toward speed.
    /// </summary>
    public float speedChangeSpeed = 10;
    public Transform[] wheels;

    /// <summary>
    /// Travel direction along the spline: true steps to NextControlPoint, false to
    /// PreviousControlPoint.
    /// </summary>
    public bool getNextPoint = true;

    void Start()
    {
        speed = 0;
        nowSpeed = speed;
    }

    public bool stoped;

    private void Update()
    {
        // Stop sets stoped, and no method here clears it, so a stopped car stays still for good.
        if (stoped)
            return;
        if (target == null)
        {
            Pause();
            return;
        }
        if (state == NpcCarState.run)
        {
            Run();
        }
    }

    [ContextMenu("StartRun")]
    public void StartRun()
    {
        GetNearstTarget();
        state = NpcCarState.run;
        // The car starts from zero cruise speed and only moves once NPCSpeedControl raises speed.
        speed = 0;
    }

    private bool DetectBarrier()
    {
        if (ray)
        {
            if (Physics.Raycast(ray.position, ray.forward, rayDistance, barrierLayer))
            {
                return true;
            }
        }
        if (ray2)
        {
            if (Physics.Raycast(ray2.position, ray2.forward, rayDistance, barrierLayer))
            {
                return true;
            }
        }
        return false;
    }

    public void Pause()
    {
        state = NpcCarState.pause;
    }

    public void Stop()
    {
        stoped = true;
        state = NpcCarState.pause;
    }
    void Run()
    {
        // Putting the Rigidbody to sleep each frame keeps physics from moving the car while the
        // transform is positioned by hand.
        GetComponent<Rigidbody>().Sleep();
        transform.forward = Vector3.Lerp(transform.forward, (target.transform.position - transform.position).normalized, 2f * Time.deltaTime);
        RaycastHit hit;

        // The ray starts 10 units above the car and reaches 20 units down, so it finds ground up
        // to 10 units above or below.
        if (Physics.Raycast(transform.position + (transform.up * 10), -transform.up, out hit, 20f, groundLayer))
        {
            // Builds a rotation that aligns up with the ground normal and keeps the current yaw,
            // then restores the old rotation and blends toward the new one at 5 times deltaTime.
            float yaw = transform.eulerAngles.y;             
            Quaternion old = transform.rotation;       
            transform.up = hit.normal;          
            transform.position = hit.point;             
            transform.Rotate(0, yaw, 0);            
            Quaternion newQ = transform.rotation;              
            transform.rotation = old;          
            transform.rotation = Quaternion.Lerp(transform.rotation, newQ, 5 * Time.deltaTime);  
        }

        transform.Translate(0, 0, nowSpeed * Time.deltaTime);
        if (DetectReachTarget())
        {
            if (getNextPoint)
            {
                // At the end of a spline the car branches. A chosen segment that is itself a last
                // control point means the new spline is entered from its end, so travel reverses.
                if (target.IsLastControlPoint)
                {
                    if (target.GetComponent<TrafficPointInfo>() != null)
                    {
                        // GetNextTarget is random, so one draw is both tested and assigned.
                        CurvySplineSegment next = target.GetComponent<TrafficPointInfo>().GetNextTarget();
                        if(next.IsLastControlPoint)
                        {
                            getNextPoint = false;
                        }
                        else
                        {
                            getNextPoint = true;
                        }
                        target = next;
                    }
                    else
                    {
                        // Without a TrafficPointInfo there is nowhere to go, so the car pauses.
                        Pause();
                    }
                }
                else
                {
                    target = target.NextControlPoint;
                }
            }
            else
            {
                // Mirrors the forward case for cars moving backward, which branch at the first
                // control point.
                if (target.IsFirstControlPoint)
                {      
                    if (target.GetComponent<TrafficPointInfo>() != null)
                    {
                        CurvySplineSegment next = target.GetComponent<TrafficPointInfo>().GetNextTarget();
                        if (next.IsLastControlPoint)
                        {
                            getNextPoint = false;
                        }
                        else
                        {
                            getNextPoint = true;
                        }
                        target = next;
                    }
                    else
                    {
                        Pause();
                    }
                }
                else
                {
                    target = target.PreviousControlPoint;
                }
            }


        }

        // Braking is fixed at 30 units per second. From nowSpeed 10 at 60 fps, that removes 0.5
        // per frame and stops the car in 20 frames.
        if (DetectBarrier())
        {
            nowSpeed = Mathf.MoveTowards(nowSpeed, 0, 30 * Time.deltaTime);
        }
        else 
        {
            nowSpeed = Mathf.MoveTowards(nowSpeed, speed, speedChangeSpeed * Time.deltaTime);
        }       
        for (int i = 0; i < wheels.Length; i++)
        {
            // Wheel spin is proportional to distance travelled, scaled by 100.
            wheels[i].transform.Rotate(nowSpeed * Time.deltaTime * 100, 0, 0);
        }
    }

    Vector3 point1;

    Vector3 point2;

    bool DetectReachTarget()
    {
        point1 = transform.position;
        point2 = target.transform.position;
        point1.y = 0;
        point2.y = 0;
        // Horizontal distance below 6 units counts as reached.
        if (Vector3.Distance(point1, point2) < 6)
        {
            return true;
        }
        return false;
    }

	private void Hit()
	{

	}

    private void OnCollisionEnter(Collision collision)
    {
        //如果已经hit了之后就不管了
        if (state == NpcCarState.run && collision.rigidbody != null)
        {
            nowSpeed = 0;
            state = NpcCarState.hit;
            // The hit state lasts hitSleepTime, 5 seconds by default, before ChangeToRun resumes
            // driving.
            Invoke("ChangeToRun", hitSleepTime);
        }

    }

    private void OnDrawGizmos()
    {
        if(ray!=null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(ray.position, ray.position + ray.forward * rayDistance);
        }
        if(ray2!=null)
        {
            Gizmos.DrawLine(ray2.position, ray2.position + ray2.forward * rayDistance);
        }
    }

    void ChangeToRun()
    {
        state = NpcCarState.run;
    }

    private void OnTriggerExit(Collider other)
    {
        // The car destroys itself when it leaves a trigger with this exact name.
        if(other.gameObject.name == "CarMainTrigger")
        {
            Destroy(gameObject);
        }
    }


    [ContextMenu("AutoGetNextTarget")]
    public void GetNearstTarget()
    {
        var endPoint = GameObject.Find("EndPoint").transform;
        float distance;
        float distance2;
        List<CurvySplineSegment> allTargets = new List<CurvySplineSegment>();
        allTargets.AddRange(FindObjectsOfType<CurvySplineSegment>());
        // Sorts ascending by distance to this car, so indices 0 and 1 are the two nearest.
        allTargets.Sort((x, y) => Vector3.Distance(x.transform.position, transform.position).CompareTo(Vector3.Distance(y.transform.position, transform.position)));
        distance = Vector3.Distance(endPoint.position, allTargets[0].transform.position);
        distance2 = Vector3.Distance(endPoint.position, allTargets[1].transform.position);
        if (distance < distance2)
        {
            target = allTargets[0];
        }
        else
        {
            target = allTargets[1];
        }

        if(target.IsLastControlPoint || target.IsFirstSegment)
        {
            if (target.GetComponent<TrafficPointInfo>() != null)
            {
                target = target.GetComponent<TrafficPointInfo>().GetNextTarget();
                if(target.IsLastControlPoint || target.IsFirstSegment)
                {
                    target = target.GetComponent<TrafficPointInfo>().GetNextTarget();
                    distance = Vector3.Distance(endPoint.position, target.NextControlPoint.transform.position);
                    distance2 = Vector3.Distance(endPoint.position, target.PreviousControlPoint.transform.position);
                }
                else
                {
                    distance = Vector3.Distance(endPoint.position, target.NextControlPoint.transform.position);
                    distance2 = Vector3.Distance(endPoint.position, target.PreviousControlPoint.transform.position);
                }
            }
            else
            {
                target = target.NextControlPoint;
            }
        }
        else
        {
            distance = Vector3.Distance(endPoint.position, target.NextControlPoint.transform.position);
            distance2 = Vector3.Distance(endPoint.position, target.PreviousControlPoint.transform.position);
        }

        if (distance < distance2)
        {
            getNextPoint = true;
        }
        else
        {
            getNextPoint = false;
        }

    }

}
