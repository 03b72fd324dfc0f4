// Small working replacement of MasterAudio: the sound and music volumes kept in PlayerPrefs.
using UnityEngine;

public static class PersistentAudioSettings
{
    const string MixerKey = "MA_MixerVolume";
    const string MusicKey = "MA_MusicVolume";

    /// <summary>Sound effects volume; null until first set.</summary>
    public static float? MixerVolume
    {
        get { return Read(MixerKey); }
        set { Write(MixerKey, value); }
    }

    /// <summary>Music volume; null until first set.</summary>
    public static float? MusicVolume
    {
        get { return Read(MusicKey); }
        set { Write(MusicKey, value); }
    }

    static float? Read(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null;
    }

    static void Write(string key, float? value)
    {
        if (value.HasValue) PlayerPrefs.SetFloat(key, value.Value);
        else PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }
}
