/*
 * Plays sounds by name: Awake stores the latest AudioManager as instance, and Play sets each clip
 * whose name matches, with the volume, on the one AudioSource and starts it.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    //make it singleton
    public static AudioManager instance;

    public AudioSource audioSource;

    public AudioClip[] clips;

    void Awake()
    {
        instance = this;
    }

    //play the clip of that name at that volume
    public static void Play(string clipName, float volume)
    {
        for (int i = 0; i < instance.clips.Length; i++)
        {
            if (instance.clips[i].name == clipName)
            {
                instance.audioSource.clip = instance.clips[i];
                instance.audioSource.volume = volume;
                instance.audioSource.Play();
            }
        }
    }
}
