using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour {
    public bool readOver = false;
	// Use this for initialization
	void Start () {
        // Taps are ignored for the first second so the tip cannot be closed by accident.
        DOVirtual.DelayedCall(1.0f,ReadOver);
        // Game time stays stopped while the tip is shown and is restored to 1 when it is
        // dismissed.
        TimeManager.scale = 0;
	}
    void ReadOver()
    {
        readOver = true;
    }
	// Update is called once per frame
	void Update () {
        if(readOver)
        {
            if(Input.GetMouseButtonDown(0))
            {
                Destroy(gameObject);
                TimeManager.scale = 1;
            }
        }
	}
}
