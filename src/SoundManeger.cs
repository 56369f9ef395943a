using UnityEngine;

/// <summary>
/// Lives on the SDKManeger object. Effects and music tracks are picked by number: the number is the index of
/// the clip in SFXClips or MusicClips.
/// </summary>
public class SoundManeger : MonoBehaviour
{
    public AudioSource MainSource;
    public AudioSource SFXSource;
    public AudioClip[] SFXClips;
    public AudioClip[] MusicClips;

    public void SFX(int a)
    {
        SFXSource.PlayOneShot(SFXClips[a]);
    }

    // The music source switches to track a and plays it from the start.
    public void Music(int a)
    {
        MainSource.clip = MusicClips[a];
        MainSource.Play();
    }
}
