using DG.Tweening;
using UnityEngine;
//任务 1，下车
public class GetOffBusNode : MissionNode  {

	// Use this for initialization
	public GetOffBusNode () 
	{
		
	}

}
