using UnityEngine;

/// <summary>
/// Plays background music. It needs an AudioSource on the same object and at least one clip in
/// bgClips.
/// </summary>
public class SoundManager : MonoBehaviour {
    public AudioClip[] bgClips;
    private AudioSource audioSource;
    private int currentBgClip;

    public static SoundManager instance;

	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();

        // Starts on a random clip, and currentBgClip follows it, so the next ChangeBGClip moves to
        // the clip after the one playing.
        currentBgClip = Random.Range(0, bgClips.Length);
        audioSource.clip = bgClips[currentBgClip];
        audioSource.Play();
    }

    public void PlayOneShotClip(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
    public void ChangeBGClip()
    {
        // Wraps around the list. With 3 clips, index 2 is followed by 0.
        currentBgClip = ++currentBgClip % bgClips.Length;
        audioSource.clip = bgClips[currentBgClip];
        audioSource.Play();
    }
}
