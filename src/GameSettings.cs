using UnityEngine;

/// <summary>
/// Music, sounds and vibration, saved in PlayerPrefs and on until turned off.
/// </summary>
public static class GameSettings
{
    private const string MusicKey = "music";
    private const string SoundsKey = "sounds";
    private const string VibroKey = "vibro";

    public static bool IsMusicEnabled()
    {
        return PlayerPrefs.GetInt(MusicKey, 1) == 1;
    }

    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt(SoundsKey, 1) == 1;
    }

    public static bool IsVibroEnabled()
    {
        return PlayerPrefs.GetInt(VibroKey, 1) == 1;
    }

    /// <summary>
    /// Takes effect at once: the playing music pauses or resumes.
    /// </summary>
    public static void EnableMusic(bool enable)
    {
        PlayerPrefs.SetInt(MusicKey, enable ? 1 : 0);
        AudioController.PauseMusics(!enable);
    }

    public static void EnableSounds(bool enable)
    {
        PlayerPrefs.SetInt(SoundsKey, enable ? 1 : 0);
    }

    public static void EnableVibro(bool enable)
    {
        PlayerPrefs.SetInt(VibroKey, enable ? 1 : 0);
    }
}
