/*
 * Panel with a static instance that is set in Start. Show and Hide run every assigned UITween, or
 * scale the panel to one or zero when none are assigned, and track the state in isShow.
 */
using UnityEngine;

public class LevelAndScenePanelControl : MonoBehaviour {

	public bool isShow;
	private static LevelAndScenePanelControl _instance = null;
	public UITween[] uitween;
	
	public static LevelAndScenePanelControl instance {
		get {
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		// instance stays null until Start runs. If several copies exist, the one that started last
		// is kept.
		_instance = this;
		isShow = false;
	}
	
	[ContextMenu("Show")]
	public void Show(){
		isShow = true;
		if(uitween.Length>0){
			for (int i = 0; i < uitween.Length; i++) {
				uitween [i].Show ();
			}
		}
		else{
			transform.localScale = Vector3.one;
		}
	}
	
	[ContextMenu("Hide")]
	public void Hide(){
		isShow = false;
		if(uitween.Length>0){
			for (int i = 0; i < uitween.Length; i++) {
				uitween [i].Hide ();
			}
		}
		else{
			transform.localScale = Vector3.zero;
		}
	}
}
