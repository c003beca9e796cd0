using UnityEngine;

/// <summary>
/// Plays music and sounds by clip name. Its own sources live on one object kept across scenes, and the
/// music and sound settings are honoured.
/// </summary>
public static class AudioController
{
    private static AudioSource music;
    private static AudioSource sounds;

    private static void Init()
    {
        if (music) return;
        GameObject holder = new GameObject("AudioController");
        Object.DontDestroyOnLoad(holder);
        music = holder.AddComponent<AudioSource>();
        sounds = holder.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Loops the clip on the given source, or on the music source when none is given.
    /// </summary>
    public static void PlayMusic(string name, AudioSource source = null)
    {
        Init();
        AudioSource target = source ? source : music;
        target.clip = Resources.Load<AudioClip>(name);
        target.loop = true;
        if (GameSettings.IsMusicEnabled())
        {
            target.Play();
        }
    }

    public static void PauseMusics(bool pause)
    {
        Init();
        if (pause)
        {
            music.Pause();
        }
        else if (GameSettings.IsMusicEnabled())
        {
            // A track that never started, because music was off, starts now.
            music.UnPause();
            if (!music.isPlaying && music.clip) music.Play();
        }
    }

    public static void PlaySound(string name)
    {
        if (!GameSettings.IsSoundsEnabled()) return;
        Init();
        sounds.PlayOneShot(Resources.Load<AudioClip>(name));
    }

    /// <summary>
    /// Plays on a scene's own source; a null clip keeps the source's clip.
    /// </summary>
    public static void PlayStream(AudioSource source, AudioClip clip, bool loop)
    {
        if (!GameSettings.IsSoundsEnabled()) return;
        if (clip) source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public static void StopStream(AudioSource source)
    {
        source.Stop();
    }
}
