/*
 * Level-select icon that shows a level as locked or unlocked and starts it on click. level and
 * starCount must be set before SetLock or SetUnLock is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIcon : MonoBehaviour {

	public Text levelText;
	public Image lockimage;
	public Image[] stars;
	public Image star;
	public int level;
	public int starCount;
	public bool islock;

	// Use this for initialization
	void Start () {
	
	}


	public void SetLock()
	{
		islock = true;
		lockimage.enabled = true;
		star.transform.localScale = Vector3.zero;
		levelText.text = "" + level;
		levelText.enabled = false;
	}

	public void SetUnLock()
	{
		islock = false;
		lockimage.enabled = false;
		star.transform.localScale = Vector3.one;
		levelText.enabled = true;
		levelText.text = "" + level;
		// Enables the first starCount images: with a starCount of 2 and three images, indices 0
		// and 1 light up.
		for (int i = 0; i < stars.Length; i++)
		{
			if (i < starCount)
			{
				stars[i].enabled = true;
			}
			else
			{
				stars[i].enabled = false;
			}
		}

	}

	public void OnClick()
	{
		MasterAudio.PlaySound("Menu_Click01");
		if (!islock)
		{
			// Only an unlocked icon records its level in user data and loads the day scene.
			Main.Singleton().GetUserData().nowlevel = level;
			Loading.LoadScene("ingameDay","Loading");
		}
	}
}
