using UnityEngine;

public class LoadingSlot : MonoBehaviour {
	public Loading targetLoading;
	public ImageSlot targetLot;
	public float delayTime = 1;
	// Use this for initialization
	void Start () 
	{
		// Max 1 so that a loading value in 0..1 maps directly to the fill.
		targetLot.Init(1,1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// For async loads the bar is held at zero for delayTime seconds and until loading has
		// started.
		if(delayTime > 0 && targetLoading.isAsync){
			delayTime -= Time.deltaTime;
			targetLot.FreshInfo(0);
		}else{
			if(targetLoading.isAsync && !targetLoading.HasStart) {
				targetLot.FreshInfo(0);
			}else {
				//Is normal Load Progress
				targetLot.FreshInfo(targetLoading.value);
			}
		}
	}
}
