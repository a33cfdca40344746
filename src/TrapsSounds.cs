/*
 * Plays a bear trap clip or a swing whoosh clip, at volume scales 0.5 and 0.8, on the AudioSource
 * that Start fetches from this object.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TrapsSounds : MonoBehaviour {

    public AudioClip bearTrapSound;
    public AudioClip swingWooshSound;
    AudioSource audio;

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    void playBearTrap(){
        audio.PlayOneShot(bearTrapSound,0.5f);
    }

    void playWoosh()
    {
        audio.PlayOneShot(swingWooshSound, 0.8f);
    }
    

}
