/*
 * Quit dialog: Yes quits the application, No destroys the dialog, and ShowMoreGame opens the
 * more-games view before destroying it.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {

	void Start () {
		
	}
    public void Yes()
    {
        Application.Quit();
        Debug.Log("Application.Quit ();");
    }

    public void No()
    {
        Destroy(gameObject);
    }
    public void ShowMoreGame()
    {
        ZenmerexGames.Common.Singleton<MoreGamesManager>.GetInstance().Show();
        Destroy(gameObject);
    }
}
