// Stand-in for the audio toolkit's AudioController: no sound is played. It records what plays (the ids
// started and not stopped, the music id, the paused flags) so IsPlaying answers from that record.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public const string ToolkitVersion = "stand-in";

    static readonly HashSet<string> s_Playing = new HashSet<string>();
    static string s_Music;
    static bool s_AllPaused;
    static bool s_MusicPaused;

    public static AudioObject Play(string audioID, float volume, float delay = 0, float startTime = 0)
    {
        s_Playing.Add(audioID);
        return new AudioObject();
    }

    public static AudioObject Play(string audioID, Transform parentObj, float volume, float delay = 0, float startTime = 0)
    {
        return Play(audioID, volume, delay, startTime);
    }

    // Starting music stops the music that played before.
    public static AudioObject PlayMusic(string audioID, float volume = 1, float delay = 0, float startTime = 0)
    {
        StopMusic();
        s_Music = audioID;
        s_MusicPaused = false;
        return Play(audioID, volume, delay, startTime);
    }

    public static AudioObject PlayMusic(string audioID, Transform parentObj, float volume = 1, float delay = 0, float startTime = 0)
    {
        return PlayMusic(audioID, volume, delay, startTime);
    }

    // True when the id was playing.
    public static bool Stop(string audioID)
    {
        if (audioID == s_Music) s_Music = null;
        return s_Playing.Remove(audioID);
    }

    public static void StopAll()
    {
        s_Playing.Clear();
        s_Music = null;
    }

    // The fade takes no time here.
    public static bool StopMusic(float fadeOut = 0)
    {
        return s_Music != null && Stop(s_Music);
    }

    public static void PauseAll()
    {
        s_AllPaused = true;
    }

    public static void UnpauseAll()
    {
        s_AllPaused = false;
        s_MusicPaused = false;
    }

    public static void PauseMusic(float fadeOut = 0)
    {
        s_MusicPaused = true;
    }

    public static void UnpauseMusic(float fadeIn = 0)
    {
        s_MusicPaused = false;
    }

    // Started, not stopped, and not paused.
    public static bool IsPlaying(string audioID)
    {
        if (s_AllPaused || !s_Playing.Contains(audioID)) return false;
        return !(s_MusicPaused && audioID == s_Music);
    }
}
