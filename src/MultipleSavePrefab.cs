using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a list of objects. The Start and Update methods are empty.
/// </summary>
public class MultipleSavePrefab : MonoBehaviour {

    public List<GameObject> targetObjects = new List<GameObject>();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
