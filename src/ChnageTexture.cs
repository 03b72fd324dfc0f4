using UnityEngine;

public class ChnageTexture : MonoBehaviour {

	public Texture2D texture;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[ContextMenu("setcolor")]
	public void setPix(){
		for(int i =0;i<texture.width;i++){
				for(int j =0;j<texture.height;j++){
					texture.SetPixel(i,j, Color.red);
				}
		}
		texture.Apply();
	}


}
