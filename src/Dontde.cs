/*
 * Keeps its object alive across scene loads. A context-menu action destroys every object named
 * "Tree" in the scene, one per lookup.
 */
using UnityEngine;
public class Dontde : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
	}

    [ContextMenu("fgfgd")]
    void sas()
    {
        while((GameObject.Find("Tree") != null))
        {
            DestroyImmediate(GameObject.Find("Tree"));
        }
    }
}
