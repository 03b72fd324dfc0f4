using UnityEngine;

public class DelayDistroy : MonoBehaviour {

    public float dalaySecond = 10f;


    // Use this for initialization
    void Start () {

        // Unity removes this object dalaySecond seconds after Start runs.
        Destroy(this.gameObject, dalaySecond);
    }
	
}
