using UnityEngine;

/// <summary>
/// Spins the skybox material's _Rotation every frame and puts back the starting value when
/// destroyed.
/// </summary>
public class SkyBoxRotation : MonoBehaviour {

	public float oldRotation;
	public float currentRotation;
	public float rotationSpeed = 5;
	public Material skyBoxMaterial;
	public bool ignoreTimeScale = true;

	public bool startWithRangeRotation = true;

	// Use this for initialization
	void Start () {
		// Keeps the material's value so OnDestroy can restore it, because changes to a shared
		// material asset outlast play mode.
		oldRotation = skyBoxMaterial.GetFloat( "_Rotation" );
		currentRotation = oldRotation;
		// With startWithRangeRotation the start angle is random, else the material's own.
		if( startWithRangeRotation ) {
			currentRotation = Random.Range( 0 , 360 );
		}
	}
	
	// Update is called once per frame
	void Update () {

		if( ignoreTimeScale ) {
			currentRotation += rotationSpeed * Time.unscaledDeltaTime;
		} else {
			currentRotation += rotationSpeed * Time.deltaTime;
		}
		// Wraps the angle into the range 0 to 360. For example, 362 becomes 2.
		currentRotation = Mathf.Repeat( currentRotation ,360 );

		skyBoxMaterial.SetFloat( "_Rotation" , currentRotation );
	
	}


    public void OnDestroy() {
        skyBoxMaterial.SetFloat( "_Rotation" , oldRotation );
    }


}
