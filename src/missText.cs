using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only holds the missinfo reference; Start and Update are empty.
/// </summary>
public class missText : MonoBehaviour {
	public Text missinfo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
