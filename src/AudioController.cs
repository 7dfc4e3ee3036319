using UnityEngine;

/// <summary>
/// The music stream: its AudioSource lives on the host object given to InitStreams, so it lasts as
/// long as that object.
/// </summary>
public static class AudioController
{
    static AudioSource music;

    public static void InitStreams(GameObject host)
    {
        music = host.AddComponent<AudioSource>();
        music.loop = true;
    }

    /// <summary>
    /// Loads the clip of that name from Resources and plays it looped.
    /// </summary>
    public static void PlayMusic(string name)
    {
        music.clip = Resources.Load<AudioClip>(name);
        music.Play();
    }

    /// <summary>
    /// Stops the music and lets its clip go, before a scene loads.
    /// </summary>
    public static void ReleaseStreams()
    {
        music.Stop();
        music.clip = null;
    }
}
