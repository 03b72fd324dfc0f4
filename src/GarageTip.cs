using UnityEngine;
using DG.Tweening;

public class GarageTip : MonoBehaviour 
{
    public ThreeStateButton targetButton;
	void Start () 
    {
        targetButton._button.onClick.AddListener(OnClick);
	}

    /// <summary>
    /// Marks the button chosen, opens the offer through TopBarW (which must be in the scene), then
    /// leaves the button and destroys the tip so it only works once.
    /// </summary>
    public void OnClick()
    {
        targetButton._button.onClick.RemoveListener(OnClick);
        targetButton.SetChoosed(true);
        GameObject.FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
        Destroy(this.gameObject);
    }

	void Update () 
    {

	}
}
