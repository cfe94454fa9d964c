/*
 * Plays bubble pop or race clips through one AudioSource, so starting either replaces whichever
 * clip is currently playing.
 */
using UnityEngine;

public class ScriptSound : MonoBehaviour
{
    AudioSource audioBubble;
    public AudioClip bubblePops;
    public AudioClip soundRace;

    // Start is called before the first frame update
    void Start()
    {
        audioBubble = GetComponent<AudioSource>();
    }

    void SoundRace()
    {
        audioBubble.clip = soundRace;
        audioBubble.Play();
    }

    void SoundPop()
    {
        audioBubble.clip = bubblePops;
        audioBubble.Play();
    }

}
