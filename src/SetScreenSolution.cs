using UnityEngine;

/// <summary>
/// Holds only an empty context-menu entry and an empty Start.
/// </summary>
public class SetScreenSolution : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    [ContextMenu( "SetResolution")]
    static void SetResolution() {
    }

}
