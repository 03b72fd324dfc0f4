using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Progress bar; t runs from 0 to 1.
/// </summary>
public class ParkInfo : MonoBehaviour {

	public Image	bar;

	// Use this for initialization
	void Start () {
	
	}

	public	void	SetBar(float t)
	{
		bar.fillAmount = t;
	}

}
