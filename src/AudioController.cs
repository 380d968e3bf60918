/*
 * Gives a lazily found scene-wide instance that plays one clip at a time through the AudioSource
 * on its own object, replacing whatever that source was playing.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    private static AudioController _instance;

    public static AudioController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AudioController>();
            }
            return _instance;
        }
    }

    public void PlayMusic(AudioClip clip, float volume, bool loop)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.Play();
    }
}
