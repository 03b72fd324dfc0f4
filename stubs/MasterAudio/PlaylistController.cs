// Small working replacement of MasterAudio: the playlist controller, holding what plays.
using UnityEngine;

public class PlaylistController : MonoBehaviour
{
    public enum PlaylistStates { Stopped, Playing }

    public PlaylistStates PlaylistState = PlaylistStates.Stopped;
    public string PlaylistName = "";
}
