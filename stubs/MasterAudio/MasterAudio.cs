// Small working replacement of MasterAudio: sound groups and the playlist are recorded as played (no audio device).
using System.Collections.Generic;
using UnityEngine;

public class MasterAudio : MonoBehaviour
{
    readonly List<string> played = new List<string>();

    static MasterAudio Current { get { return LiveInstance<MasterAudio>.Get(true); } }

    /// <summary>stand-in API: the sound groups played so far in this world, in order.</summary>
    public static List<string> PlayedSounds { get { return Current.played; } }

    public static void PlaySound(string group)
    {
        PlaySound(group, 1f);
    }

    /// <summary>Plays one sound of the group; nothing while the sound effects are off (mixer volume 0).</summary>
    public static void PlaySound(string group, float volume)
    {
        if (string.IsNullOrEmpty(group) || PersistentAudioSettings.MixerVolume == 0 || volume <= 0f) return;
        Current.played.Add(group);
    }

    public static PlaylistController OnlyPlaylistController
    {
        get
        {
            PlaylistController playlist = Current.GetComponent<PlaylistController>();
            return playlist != null ? playlist : Current.gameObject.AddComponent<PlaylistController>();
        }
    }

    public static void StartPlaylist(string playlistName)
    {
        PlaylistController p = OnlyPlaylistController;
        p.PlaylistName = playlistName;
        p.PlaylistState = PlaylistController.PlaylistStates.Playing;
    }
}
