/*
 * Plays clips through the one AudioSource on this object, and only when the "sounds" pref is 0 or
 * lower. An unset pref reads as 0, so sound is on by default.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour 
{
    /// <summary>
    /// Pitch and volume changes stay on this shared source. PlaySound resets pitch but not volume,
    /// so a volume set by a volumed call carries over to later calls.
    /// </summary>
    private AudioSource audios;

    void Start()
    {
        audios = GetComponent<AudioSource>();
    }
    public void PlaySound(AudioClip sound)
    {
        if (PlayerPrefs.GetInt("sounds") <= 0)
        {
            audios.pitch = 1;
            audios.PlayOneShot(sound);
        }
    }

    public void PlaySoundPitchCustom(AudioClip sound, float rangeOne)
    {
        if (PlayerPrefs.GetInt("sounds") <= 0)
        {
            // With rangeOne 0.01, the pitch is picked between 0.99 and 1.01.
            audios.pitch = Random.Range(1 - rangeOne, 1 + rangeOne);
            audios.PlayOneShot(sound);
        }
    }

    public void PlaySoundPitch(AudioClip sound)
    {
        if (PlayerPrefs.GetInt("sounds") <= 0)
        {
            // Pitch varies from 0.92 to 1.05, so a repeated clip sounds slightly different each
            // time.
            audios.pitch = Random.Range(0.92f, 1.05f);
            audios.PlayOneShot(sound);
        }
    }

    public void PlaySoundVolumed(AudioClip sound, float volume) 
    {
        if (PlayerPrefs.GetInt("sounds") <= 0)
        {
            audios.volume = volume;
            audios.PlayOneShot(sound);
        }
    }

    public void PlaySoundPitchVolumed(AudioClip sound, float volume)
    {
        if (PlayerPrefs.GetInt("sounds") <= 0)
        {
            audios.pitch = Random.Range(0.92f, 1.05f);
            audios.volume = volume;
            audios.PlayOneShot(sound);
        }
    }
}
