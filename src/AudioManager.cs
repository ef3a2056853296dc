/*
 * Plays the assigned AudioSource when PlayStartSound is called.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource Source;

    public void PlayStartSound()
    {
        Source.Play();
    }

    public void BackGroundMusicStart()
    {
    }
}
