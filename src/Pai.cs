using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pulses its material between its base colour and half white every 0.8 s.
/// </summary>
public class Pai : MonoBehaviour {
	public Material mat;

	/// <summary>
	/// Static, so the gizmo setting is shared by every instance.
	/// </summary>
	static bool show = true;
	// Use this for initialization
	void Start () {
		// Reading .material creates a copy for this renderer, so other objects do not pulse with
		// it.
		mat = GetComponent<Renderer>().material;

		mat.DOColor(Color.white*0.5f,0.8f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutSine);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos()
	{
		if (show)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(transform.position,5	);
		}
	}
}
