using UnityEngine;
using UnityEngine.UI;

public class StarsShow : MonoBehaviour {

    public Text showStars;
	// Use this for initialization
	void Start () {
        // Shows the earned stars out of a fixed 36, which is 3 stars times 12.
        showStars.text = ModeInfo.GetSingleton().NowStarNumber() + "/" + 3*12;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
