/*
 * Controls an NPC pedestrian. WalkToTarget loads a route, and FixedUpdate calls Walk, which moves
 * a CharacterController toward each point in turn and faces it. When the last point is reached,
 * the person returns to idle and endWalkEvent fires. The class also provides random greeting and
 * farewell audio, animation playback with crossfade, boarding and alighting reactions, and a
 * helper that snaps the object onto the ground.
 */
using UnityEngine;
using DG.Tweening;

public class NPCPersonControl : MonoBehaviour {

	public enum NPCPersonState
	{
		None,Idle,Walk
	}
	public NPCPersonState state;

	public Animator animator;
    public CharacterController characterController;
	public Transform[] walkPoints;

	public int nowPoint;

    /// <summary>
    /// Throws once nowPoint passes the end of walkPoints, but Walk stops walking at that point.
    /// </summary>
    public Transform nowWalkTarget
    {
        get
        {
            return walkPoints[nowPoint];
        }
    }

	public bool walkToTarget;

	public Transform faceTarget;

    public string[] helloAudio;

    public string[] byeAudio;

    public float playAudioRate = .8f;

    public string[] idleGuestuerNames;

    public string walkAnimName = "IdleWalk";

    /// <summary>
    /// Returns a random gesture, or logs an error and returns an empty string when none are
    /// configured.
    /// </summary>
    public string idleGuestuerName
    {
        get
        {
            if (idleGuestuerNames.Length > 0)
                return idleGuestuerNames[Random.Range(0, idleGuestuerNames.Length)];
            else
            {
                Debug.LogError("idleGuestuerName.Lenght==0!!");
                return string.Empty;
            }
                
        }
    }

	// Use this for initialization
	public void Start () {
		
	}

	public void InitState()
	{
		state = NPCPersonState.Idle;
		walkToTarget = false;
	}

    /// <summary>
    /// Replaces any previous route and callbacks and restarts at point 0. The start callback runs
    /// before this method returns.
    /// </summary>
    public void WalkToTarget(Transform[] points,System.Action _startWalk = null,System.Action _endWalk = null)
    {
        state = NPCPersonState.Walk;
        walkPoints = points;
        walkToTarget = true;
		PlayAnimation(walkAnimName,0.1f);
        nowPoint = 0;
        startWalkEvent = _startWalk;
        endWalkEvent = _endWalk;
        if (startWalkEvent != null)
            startWalkEvent();
    }

	void FixedUpdate()
	{
		if(walkToTarget)
		{
			Walk();
		}
		if(faceTarget !=null)
		{
			transform.LookAt(faceTarget);
			// Keeps only the yaw so the body stays upright when the target is higher or lower.
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		}
	}


	public System.Action startWalkEvent;

	//每个人走完之后的事件
	public System.Action endWalkEvent;

	public float moveSpeed = 1f;

	public void Walk()
	{
		var lookDir = (nowWalkTarget.position-transform.position).normalized;
        // SimpleMove treats the vector as a speed in units per second, ignores its vertical part,
        // and applies gravity itself.
        characterController.SimpleMove(lookDir * moveSpeed);
        if (faceTarget != nowWalkTarget)
		{
			faceTarget = nowWalkTarget;
		}
		// A waypoint counts as reached within 0.5 units horizontally, whatever the height
		// difference.
		if(Vector3.Distance(new Vector3(nowWalkTarget.transform.position.x,0,nowWalkTarget.transform.position.z),
			new Vector3(transform.position.x,0,transform.position.z))<=0.5f)
		{
			nowPoint ++;
			// With three points, reaching the third sets nowPoint to 3, which ends the walk.
			if(nowPoint == walkPoints.Length)
			{
				walkToTarget = false;
				faceTarget = null;
				state = NPCPersonState.Idle;
				InitState();
				// The callback runs last, after the person is idle, so it may safely start another
				// walk.
				if(endWalkEvent!=null)
					endWalkEvent();
			}
		}
	}

    public void PlayByeAudio()
    {
        // With playAudioRate 0.8, a clip plays about 80% of the time, and only when clips exist.
        if(Random.Range(0f,1f)<playAudioRate && byeAudio!=null && byeAudio.Length>0)
        {
            string audioName = byeAudio[Random.Range(0,byeAudio.Length)];
            MasterAudio.PlaySound(audioName);
        }
    }

    public void PlayHelloWithRandom()
    {
        if (Random.Range(0f, 1f) < playAudioRate && helloAudio != null && helloAudio.Length>0)
        {
            string audioName = helloAudio[Random.Range(0, helloAudio.Length)];
            MasterAudio.PlaySound(audioName);
        }
    }


    public void PlayAnimation(string stateName ,float crossFadeTime = 0)
    {
        // A fade time of zero or less switches state instantly, with no blend.
        if (crossFadeTime <= 0)
            animator.Play(stateName);
        else
            animator.CrossFade(stateName, crossFadeTime);
    }

    //进入汽车播放动画
	public void GetOnCarOver()
	{		
        PlayAnimation("UphillWalk",0.5f);
		// Deactivates after the same 0.5 seconds used for the animation crossfade.
		DOVirtual.DelayedCall(0.5f,()=>{
            gameObject.SetActive(false);
        });
    }

    public void GetOffCarOver()
    {
        PlayAnimation(idleGuestuerName, 0.5f);
        // FixedUpdate then keeps the person turned toward the player's car.
        faceTarget = CarParkGameRule.single.userCar.transform;
    }

    public void DisableControl()
    {
        characterController.enabled = false;
    }

    public void EnableControl()
    {
        characterController.enabled =true;
    }

    [Multiline]
    public string tips = string.Empty;


    public bool setTOGroundInAwake = false;

    public bool setTOGroundStart = false;

    [ContextMenu("SetTOGround")]
    public void SetTOGround()
    {
        SetToGroundPosition(this.gameObject, upOffset);
    }

    public float upOffset = 0.05f;

    public Vector3 groundPosiiton = Vector3.zero;

    public LayerMask groundLayer;

    public int groundDetectOffset = 1;
    private void SetToGroundPosition(GameObject targetObject,float targetUpOffset)
    {
        targetObject.SetActive(false);
        groundPosiiton = GetGroundPosition(targetObject.transform.position) + targetUpOffset * Vector3.up;
        targetObject.transform.position = groundPosiiton;
        targetObject.SetActive(true);
    }

    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        return GetGroundPosition(sourcePosition, groundDetectOffset, groundLayer);
    }

    /// <summary>
    /// Casts down from detectOffset above the source to detectOffset below, a length of 2 ×
    /// detectOffset. It skips trigger colliders unless their name contains "Ground", and keeps the
    /// highest hit. Without hits it returns the bottom of the range: source y 5 with offset 1 gives
    /// y 4.
    /// </summary>
    public Vector3 GetGroundPosition(Vector3 sourcePosition,float detectOffset,int layerMask)
    {
        var point = sourcePosition;
        point = sourcePosition - Vector3.up * detectOffset;
        RaycastHit[] groundHits = Physics.RaycastAll(sourcePosition + Vector3.up * detectOffset, -Vector3.up, detectOffset * 2, layerMask);
        foreach (RaycastHit groundhit in groundHits)
        {
            if (groundhit.collider.isTrigger && !groundhit.collider.name.Contains("Ground"))
                continue;
            if (groundhit.point.y > point.y)
            {
                point = groundhit.point;
            }
        }
        return point;
    }

}
