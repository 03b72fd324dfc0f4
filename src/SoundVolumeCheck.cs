/*
 * At Start, when the persisted mixer volume is zero, silences this object's AudioSource by
 * stopping, muting and unlooping it and setting its max distance to zero.
 */
using UnityEngine;

public class SoundVolumeCheck : MonoBehaviour {

	public AudioSource targetAudioSource;

	public void Reset() {
		Init( );
	}

	[ContextMenu( "Init")]
	void Init() {
		targetAudioSource = gameObject.GetComponent<AudioSource>( );
	}

	// Use this for initialization
	void Start () {
        CheckAudioSoundVolume();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	[ContextMenu( "CheckAudioSoundVolume")]
	public void CheckAudioSoundVolume() {

		// Falls back to this GameObject's AudioSource; does nothing if there is none.
		if( targetAudioSource == null ) {
			Init( );
		}

		if( targetAudioSource != null ) {

			if( PersistentAudioSettings.MixerVolume == 0 ) {
				targetAudioSource.maxDistance = 0;
				targetAudioSource.Stop( );
				targetAudioSource.loop = false;
				targetAudioSource.mute = true;
			}
		}

	}


}
