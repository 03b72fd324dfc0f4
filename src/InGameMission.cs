/*
 * Tracks per-level mission state: star flags, main and secondary target lists, mission text, and
 * counters for driving statistics. GetNearestTarget picks the closest target from either list,
 * measuring on the ground plane.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameMission : MonoBehaviour {

	public bool star1;
	public bool star2;
	public bool star3;

	public List<Transform> mainTarget = new List<Transform>();
	public List<Transform> othertarget = new List<Transform>();

	public List<string> missionInfos;


	void Start()
	{
	}

	public string FailInfo(int index)
	{
		// The index is 1-based, so index 1 gives "TASK1 " followed by missionInfos[0]. Index 0
		// throws.
		return "TASK" + index + " " + missionInfos[index - 1];
	}

	public string SucceedInfo(int index)
	{
		return "TASK" + index + " " + missionInfos[index - 1];
	}

	public void OpenStar( int index)
	{
		
	}

	public void CloseStar(int index)
	{
	
	}

	public void FreashStars()
	{
		
	}

	public float nowCarspeed;

	public float openLeftFlashTime;

	public float openRightFlashTime;

	public float doubleFlashKeepTime;

	public float swperKeepTime;

	public float firstCameraKeepTime;

	public float maxSpeedKeepTime;

	public bool isInCanNotHitTrigger;

	public int npcHitTimes;

	public int totalHitTimes;

	public float totalRunDistance;

	public float arrowCtrlKeeptime;

	public float wheelCtrlKeepTime;

	public float gravityCtrlKeepTime;

	public int parkFailTimes;

	public void AddNpcHit()
	{
		// A hit counts only while isInCanNotHitTrigger is set.
		if(isInCanNotHitTrigger)
			npcHitTimes++;
	}

	public void AddHit()
	{
		if (isInCanNotHitTrigger)
			totalHitTimes++;
	}

	/// <summary>
	/// Zeroes both heights so only horizontal distance counts. point1 and point2 serve as shared
	/// scratch fields.
	/// </summary>
	float GetTwoTargetDistance(Transform target1,Transform target2)
	{
		point1 = target1.position;
		point2 = target2.position;
		point1.y = 0;
		point2.y = 0;
		return Vector3.Distance(point1, point2);
	}

	private GameDataEditor.GDELevelDataData levelData;

	private Vector3 point1;

	private Vector3 point2;

	/// <summary>
	/// Returns null for an empty list, and the single entry when there is one. Otherwise it scans
	/// linearly and replaces the candidate only when a target is strictly closer, so ties keep the
	/// earlier entry. For distances 5, 3 and 3 it returns the second target.
	/// </summary>
	public Transform GetNearestTarget(Transform self,bool isother)
	{
		Transform nowTarget;

		if(isother)
		{
			if(othertarget.Count == 0)
				return null;
			if(othertarget.Count == 1)
				return othertarget[0];
			nowTarget = othertarget[0];
			for(int i = 1;i < othertarget.Count; i++)
			{
				if( GetTwoTargetDistance(nowTarget,self) > GetTwoTargetDistance(othertarget[i],self) )
				{
					nowTarget = othertarget[i];
				}
			}
		}
		else
		{
			if(mainTarget.Count == 0)
				return null;
			if(mainTarget.Count == 1)
				return mainTarget[0];
			nowTarget = mainTarget[0];
			for(int i = 1;i < mainTarget.Count; i++)
			{
				if( GetTwoTargetDistance(nowTarget,self) > GetTwoTargetDistance(mainTarget[i],self) )
				{
					nowTarget = mainTarget[i];
				}
			}
		}
		return nowTarget;
	}
}
