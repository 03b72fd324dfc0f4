using DG.Tweening;
using TNet;
using UnityEngine;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.DialogueTrees;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using NodeCanvas.Tasks.Actions;
using NodeCanvas.Tasks.Conditions;
using ParadoxNotion;
using NodeCanvas.MonoManagement;
//任务 1，下车
public class GetOffBusNode : MissionNode  {

	// Use this for initialization
	public GetOffBusNode () 
	{
		
	}

}
