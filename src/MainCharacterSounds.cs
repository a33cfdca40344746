/*
 * Plays the main character's footstep, jump, death and ledge-climb sounds through one AudioSource.
 * Jump and scream clips are picked at random from their arrays. On death it adds blood screen hits
 * unless the blood preference says otherwise.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class MainCharacterSounds : MonoBehaviour {

    public AudioClip[] steps;
    public AudioClip[] jump;
    public AudioClip death;
    public AudioClip ledgeClimbing;
    public AudioClip[] Screams;

    AudioSource audioFX;

	// Use this for initialization
	void Start () {

        audioFX = GetComponent<AudioSource>();

    }
	
    void playSteps(){
        // Scenes 001 to 003 use the second step clip and every other scene uses the first, so
        // steps needs at least two entries.
        if (Application.loadedLevelName == "001" || Application.loadedLevelName == "002" || Application.loadedLevelName == "003")
        {
            audioFX.PlayOneShot(steps[1], 0.1f);
        }
        else
        {
            audioFX.PlayOneShot(steps[0], 0.1f);
        }
    }

    void playJump(){
        // The int overload of Random.Range excludes its maximum, so n is always a valid index into
        // a non-empty array.
        int n = UnityEngine.Random.Range(0, jump.Length);
        audioFX.PlayOneShot(jump[n], 0.7f);
    }

    void playDeath()
    {
        int n = UnityEngine.Random.Range(0, Screams.Length);
        audioFX.PlayOneShot(Screams[n], 1f);
        audioFX.PlayOneShot(death, 0.8f);

        // Blood shows when the preference is SHOW or was never set, because GetString returns an
        // empty string for a missing key.
        if (PlayerPrefs.GetString("blood") == "SHOW" || PlayerPrefs.GetString("blood") == string.Empty)
        {
            CameraPlay.BloodHit(4f, 10f);
            StartCoroutine(BloodWithDelay());
        }
    }

    void playLedgeClimbing()
    {
        audioFX.PlayOneShot(ledgeClimbing);
    }

    
    /// <summary>
    /// Two more hits follow at 0.2 second steps; the last passes 1 instead of 10 as its second
    /// argument.
    /// </summary>
    IEnumerator BloodWithDelay()
    {
        yield return new WaitForSeconds(0.2f);
        CameraPlay.BloodHit(4f, 10f);

        yield return new WaitForSeconds(0.2f);
        CameraPlay.BloodHit(4f, 1f);
    }


    void StopPlaing()
    {
        audioFX.Stop();
    }

}
