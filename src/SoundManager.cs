/*
 * Awake makes two audio sources on this object, one for music and one for effects, so an effect
 * never replaces the music's clip. Only effects depend on GameManager's sound flag; music plays
 * either way.
 */
using UnityEngine;

/// <summary>
/// Música y efectos: cada uno en su propia fuente de audio.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    private AudioSource musicSource;
    private AudioSource soundSource;

    void Awake()
    {
        instance = this;
        musicSource = gameObject.AddComponent<AudioSource>();
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayMusic(AudioClip clip, bool loop, float volume)
    {
        Play(musicSource, clip, loop, volume);
    }

    /// <summary>
    /// Los efectos sólo suenan con el sonido encendido.
    /// </summary>
    public void PlaySound(AudioClip clip, bool loop, float volume)
    {
        if (GameManager.Instance.isSoundOn)
        {
            Play(soundSource, clip, loop, volume);
        }
    }

    public void PauseClip(AudioClip clip)
    {
        // Checks every AudioSource on the object, not just these two, and pauses each one that
        // holds that clip.
        foreach (AudioSource source in GetComponents<AudioSource>())
        {
            if (source.clip == clip)
            {
                source.Pause();
            }
        }
    }

    private void Play(AudioSource source, AudioClip clip, bool loop, float volume)
    {
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.Play();
    }
}
