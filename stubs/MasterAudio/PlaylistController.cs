// Small working replacement of MasterAudio: the playlist controller, holding what plays.
using UnityEngine;

public class PlaylistController : MonoBehaviour
{
    public enum PlaylistStates { Stopped, Playing, Paused }

    public PlaylistStates PlaylistState = PlaylistStates.Stopped;
    public string PlaylistName = "";

    /// <summary>stand-in API: the music is silent while the music volume is 0.</summary>
    public bool IsMuted { get { return PersistentAudioSettings.MusicVolume == 0; } }
}
