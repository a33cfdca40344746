/*
 * Plays a MovieTexture on this object's renderer with its audio track through the AudioSource,
 * then loads sceneToLoad as soon as the video stops playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayVideo : MonoBehaviour {

    public MovieTexture video;
    public string sceneToLoad;

    // Use this for initialization
    void Start()
    {
        GetComponent<Renderer>().material.mainTexture = video;
        GetComponent<AudioSource>().clip = video.audioClip;

        video.Play();
        GetComponent<AudioSource>().Play();


    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the scene loads on the first Update in which the video is not
        // playing.
        if (video.isPlaying!=true)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);
        }
    }

}
