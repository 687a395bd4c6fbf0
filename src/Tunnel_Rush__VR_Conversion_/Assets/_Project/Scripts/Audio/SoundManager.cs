/*
 * Keeps the last awoken SoundManager in a static field, through which the static methods reach one
 * music source and one effects source; clips are looked up by name in the clips array. The music
 * volume fade is one shared tween: each method stops it before changing the volume, so an
 * unfinished fade-out cannot pause the music after it has been played or unpaused again.
 */
namespace VelnoLia.TunnelRush
{
    using UnityEngine;
    using SimpleTween;

// Plays the music and the sound effects by the name of their clip, from anywhere in the code
// e.g. 'SoundManager.PlaySfx("Explosion")'
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    [Tooltip("Every music and sound effect clip, found by its name")]
    public AudioClip[] clips;

    [Tooltip("Source that loops the music")]
    public AudioSource musicSource;
    [Tooltip("Source that plays the sound effects")]
    public AudioSource sfxSource;

    private Tween fadeTween;

    void Awake()
    {
        instance = this;
    }

    // Loops the music, unless it is already playing
    public static void PlayMusic(string name)
    {
        AudioSource music = instance.musicSource;
        AudioClip clip = instance.FindClip(name);
        instance.StopFade();
        music.volume = 1f;
        // Asking again for the clip already playing keeps its position, but the volume has still
        // been reset to full.
        if (music.clip == clip && music.isPlaying)
            return;

        music.clip = clip;
        music.loop = true;
        music.Play();
    }

    public static void PlaySfx(string name)
    {
        instance.sfxSource.PlayOneShot(instance.FindClip(name));
    }

    // Fades the music out, then pauses it
    public static void PauseMusic(float fadeTime)
    {
        AudioSource music = instance.musicSource;
        instance.StopFade();
        instance.fadeTween = SimpleTweener.AddTween(() => music.volume, x => music.volume = x, 0f, fadeTime).OnCompleted(delegate ()
        {
            music.Pause();
        });
    }

    public static void UnpauseMusic()
    {
        instance.StopFade();
        instance.musicSource.volume = 1f;
        instance.musicSource.UnPause();
    }

    AudioClip FindClip(string name)
    {
        // Array.Find gives null when no clip has the name.
        return System.Array.Find(clips, clip => clip.name == name);
    }

    void StopFade()
    {
        if (fadeTween != null)
            SimpleTweener.RemoveTween(fadeTween);
    }
}

}
