/*
 * Shortly after start, makes sure the named playlist is playing, starting it if the controller is
 * stopped or set to another playlist.
 */
using UnityEngine;

public class BGMStayCtrl : MonoBehaviour {
    public string MusicName = "Cover";
	// Use this for initialization
	void Start () {
        Invoke("PlayBGM", 0.1f);
	}

    void PlayBGM()
    {
        if(MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
            MasterAudio.StartPlaylist(MusicName);
       
        if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName)
            MasterAudio.StartPlaylist(MusicName);
    }
}
