/*
 * Runs the lifetime of the summoned clone. init(true) switches the object on, starts a timer and
 * finds the shared destroy-sound source by tag. After lifeTime seconds the clone swaps its sprite
 * for particles and plays the sound. It then slides 3 units left while a new copy slides 3 units
 * right and is destroyed. 1.5 seconds later, HideGameObject switches the clone off and restores
 * its visuals for the next summon.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(AudioSource))]
public class CloneTimer : MonoBehaviour {
    public float lifeTime;
    public GameObject particleGO;
    public GameObject spriteGO;
    public GameObject cloneParticle;
    public GameObject clonePrefab;
    private AudioSource audioFX;
    public AudioClip destroyEffects;

    // Use this for initialization
    void Awake() {
            gameObject.SetActive(false);
    }

    // Awake has already hidden the clone, so Start, which first runs in the frame after the first
    // summon has shown it, leaves it as it is.
    void Start () {
    }

    public void init(Boolean isActive)
    {
      

        // Activation comes first because coroutines can only start on an active object.
        gameObject.SetActive(isActive);
        if (isActive)
        {

            StartCoroutine(ExecuteAfterTime(lifeTime));
            // An object tagged CloneDestroyAudio with an AudioSource must exist, since the timer
            // plays the destroy sound through it.
            audioFX = GameObject.FindGameObjectWithTag("CloneDestroyAudio").GetComponent<AudioSource>();
        }
    }

    void HideGameObject()
    {
        // Resets the sprite-visible setup so the next activation looks like a fresh clone.
        gameObject.SetActive(false);
        spriteGO.SetActive(true);
        cloneParticle.SetActive(true);
        particleGO.SetActive(false);
    }
    


    IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject clonePrefabTemp = ((GameObject)Instantiate(clonePrefab, Vector3.zero, Quaternion.identity));
        clonePrefabTemp.transform.position = this.gameObject.transform.position;
        // Code to execute after the delay
        spriteGO.SetActive(false);
        particleGO.SetActive(true);
        cloneParticle.SetActive(false);
        audioFX.PlayOneShot(destroyEffects);
        StartCoroutine(moveClone(this.gameObject, this.gameObject.transform.position, new Vector3(this.gameObject.transform.position.x - 3, this.gameObject.transform.position.y, this.gameObject.transform.position.z)));
        StartCoroutine(moveCloneAndDestroy(clonePrefabTemp, clonePrefabTemp.transform.position, new Vector3(clonePrefabTemp.transform.position.x + 3, clonePrefabTemp.transform.position.y, clonePrefabTemp.transform.position.z)));
        // With lifeTime 5, the clone stays active for about 6.5 seconds, and for that long Clone
        // refuses a new summon.
        yield return new WaitForSeconds(1.5f);
        HideGameObject();
    }

    IEnumerator moveClone(GameObject clone, Vector3 startPos, Vector3 endPos)
    {
        float i = 0.0f;
        float time = 0.3f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            clone.transform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }


    IEnumerator moveCloneAndDestroy(GameObject clone, Vector3 startPos, Vector3 endPos)
    {
        float i = 0.0f;
        float time = 0.3f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            clone.transform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }

        // Only the temporary copy is destroyed; the clone itself is hidden by HideGameObject
        // instead.
        Destroy(clone);
    }
}
