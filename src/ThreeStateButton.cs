/*
 * Button with a selected overlay and a red-dot badge. SetChoosed toggles the overlay, hides the
 * badge while chosen, and can clear the button's own Image. SetResPoint and SetLight toggle the
 * badge object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateButton : MonoBehaviour {
	public Button _button;
	public Image redPoint;
	public GameObject selectedObj;
	public bool hideNomalImage;
	public bool choosed = false;
	public void Reset(){
		_button = GetComponent<Button> ();
		// Expects children named RedPoint and SelectedImage.
		redPoint = transform.FindChild ("RedPoint").GetComponent<Image> ();
		selectedObj = transform.FindChild ("SelectedImage").gameObject;
	}

	[ContextMenu("SetChoosed")]
	public void SetChoosed(bool setChoosed = true){
		selectedObj.SetActive(setChoosed);
		if (redPoint) {
			// This toggles the badge's Image component, while SetResPoint and SetLight toggle its
			// GameObject. Both must be on for the dot to show.
			redPoint.enabled = !setChoosed;
		}
		choosed = setChoosed;
		
		if(hideNomalImage){
			if(setChoosed){
				GetComponent<Image>().color = Color.clear;
			}else{
				GetComponent<Image>().color = Color.white;
			}
		}
	}

	public void SetResPoint(bool setEnable){
		if (redPoint) {
			redPoint.gameObject.SetActive (setEnable);
		}
	}

	public void SetLight(bool isLight = true){
		if (isLight) {
			if(!redPoint.gameObject.activeSelf)
				redPoint.gameObject.SetActive (isLight);
		} else {
			if(redPoint.gameObject.activeSelf)
				redPoint.gameObject.SetActive (isLight);
		}
	}
}
