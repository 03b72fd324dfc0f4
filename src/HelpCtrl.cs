/*
 * Plays the Help tween on enable; Back returns to Cover and Next opens SceneSelect.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour {


	void OnEnable()
	{
		UITween.ShowTween("Help");
	}

	public void OnBack()
	{
		ChangeScene.StartChange("Cover",2f);
	}


	public void OnNext()
	{
		ChangeScene.StartChange("SceneSelect",2f);
	}
}
