using UnityEngine;
using DG.Tweening;

/// <summary>
/// Cycles the light red, green, blue, then back, each step taking 0.5 s; -1 loops it forever.
/// </summary>
public class LightChange : MonoBehaviour {

	Light slight;
	// Use this for initialization
	void Start () {

		slight = this.GetComponent<Light>();
		Sequence seq = DOTween.Sequence();
		
		seq.Append(slight.DOColor(Color.red,0.5f));
		
		seq.Append(slight.DOColor(Color.green,0.5f));
		
		
		seq.Append(slight.DOColor(Color.blue,0.5f));

		
		seq.SetLoops(-1,LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
