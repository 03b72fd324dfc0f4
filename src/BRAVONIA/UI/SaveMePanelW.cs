using UnityEngine;
using eeGames.Widget;

namespace BRAVONIA.UI
{
    /// <summary>
    /// Widget shell for the save-me panel; it has no logic of its own.
    /// </summary>
    public class SaveMePanelW : Widget
    {
	// Use this for initialization
	void Start () {
		
	    }
	

    }

}
