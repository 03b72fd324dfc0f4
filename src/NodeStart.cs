using UnityEngine;

public class NodeStart : MissionNode {

	// Use this for initialization
	void Start () {
        MissionInit();
        MissionStart();
        // Completion waits 0.1 s; Invoke goes by name, so renaming MissionComplete breaks the
        // call.
        Invoke("MissionComplete", 0.1f);
	}
	// Update is called once per frame
	void Update () {
	}

    #region override

    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
    
    }


    public override void MissionComplete()
    {
        base.MissionComplete();
    }
    #endregion
}
