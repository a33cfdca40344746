/*
 * Lets the player summon a double while the clone item count is positive. Every frame, Update sets
 * that count from the scene name, updates the icon and counter text, and checks a key or a
 * platform-specific gamepad button. useTheForce accepts the press only while the count is positive
 * and the clone object is inactive. CreateClone then fires camera zoom and shockwave and starts
 * the clone's own CloneTimer. It also brings the clone and a second spawned copy in from 5 units
 * on either side onto the player. The clone's timer later hides it, which reopens the ability.
 */
using UnityEngine;
using System.Collections;
using PlatformerPro;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Clone : MonoBehaviour {
	
    public GameObject clone;
	private AudioSource audioFX;
	public AudioClip startEffects;
	private GameObject mainCamera;
	private ItemManager itemManager;
	private int cloneCount;
    public Character character;
    public GameObject clonePrefab;
    public GameObject counter;
    public GameObject forceGUIObj;
    public Sprite ActiveImage;
    public Sprite InactiveImage;
    public String itemType = "ENERGY_CLONE";
    private Image ImageRenderer;
    private Scene scene;
	
	// Use this for initialization

    void Awake () {
        if (character == null)
        {
            character = FindObjectOfType<Character>();
        }

        itemManager = character.GetComponent<ItemManager>();
        // The scene is read only once, so Update's per-frame check uses the scene that was active
        // at Awake.
        scene = SceneManager.GetActiveScene ();
    }

	void Start () {
		clone.SetActive(false);
		// The camera is found by object name and its shockwave filter by component type name; both
		// must exist for Start to finish.
		mainCamera = GameObject.Find("Main Camera");
		((Behaviour)mainCamera.GetComponent("CameraFilterPack_Distortion_ShockWave")).enabled = false;
		audioFX = GetComponent<AudioSource>();
        ImageRenderer = forceGUIObj.GetComponent<Image>();
        if (itemManager.ItemCount(itemType) > 0)
        {
            ImageRenderer.sprite = ActiveImage;
        }
	}
	
	// Update is called once per frame
	void Update () {
       
         if (itemManager.ItemCount(itemType) > 0)
        {
            ImageRenderer.sprite = ActiveImage;
        }
		// In the four listed scenes the count is forced to 0 every frame, and anywhere else to 1.
		// Any other change to the count is overwritten on the next frame.
		if (scene.name.Equals("004") || scene.name.Equals("003") || scene.name.Equals ("002") || scene.name.Equals ("001")) {
			itemManager.SetItemCount(itemType, 0);
		} else {
            itemManager.SetItemCount(itemType, 1);
        }
		if(itemManager.ItemCount (itemType) > 0){
			counter.GetComponent<Text>().text ="1";
            ImageRenderer.sprite = ActiveImage;
		}
        
		// Only macOS, Windows and the other listed players read input. The gamepad button differs:
		// 19 on macOS and 3 elsewhere.
		if(Application.platform == RuntimePlatform.OSXEditor 
           || Application.platform == RuntimePlatform.OSXPlayer 
           )
        {
		    if(Input.GetKeyDown("c") || Input.GetKeyDown("joystick 1 button 19"))
		    {
			useTheForce();
		    }
        }
        else if(Application.platform == RuntimePlatform.WindowsPlayer 
                || Application.platform == RuntimePlatform.WindowsEditor 
                || Application.platform == RuntimePlatform.WSAPlayerARM 
                || Application.platform == RuntimePlatform.WSAPlayerX64 
                || Application.platform == RuntimePlatform.WSAPlayerX86
            || Application.platform == RuntimePlatform.Switch
            || Application.platform == RuntimePlatform.XboxOne)
        {
		    if(Input.GetKeyDown("c") || Input.GetKeyDown("joystick 1 button 3"))
		    {
			useTheForce();
            }
		}
	 }

	void useTheForce(){
		// The activeSelf check allows one clone at a time, because the clone stays active until
		// its CloneTimer hides it.
		if(itemManager.ItemCount (itemType) > 0 && !clone.activeSelf){
			// Plays the start clip at half volume.
			audioFX.PlayOneShot(startEffects, 0.5f);
            CreateClone();
            DASteamWrapper.SteamAchievements.cloneCreated();
        }
	}

    private void CreateClone()
    {
        // Zoom
        CameraPlay.Zoom(0.5f, 0.5F);
        CameraPlay.Shockwave(0.5f, 0.5F, 1.0f, 1f);

        CloneTimer cloneTimer = (CloneTimer)clone.GetComponent(typeof(CloneTimer));
        // init(true) activates the clone itself before it starts the lifetime coroutine, which
        // could not start on an inactive object.
        cloneTimer.init(true);
        // The copy is created at the origin and moved straight away to 5 units right of this
        // object, mirroring the clone at 5 units left.
        GameObject clonePrefabTemp = ((GameObject)Instantiate(clonePrefab, Vector3.zero, Quaternion.identity));
        clone.transform.position = new Vector3(this.transform.position.x - 5, this.transform.position.y, this.transform.position.z);
        clonePrefabTemp.transform.position = new Vector3(this.transform.position.x + 5, this.transform.position.y, this.transform.position.z);
        clone.SetActive(true);

        StartCoroutine(ExecuteAfterTime(1f));
        // Both movers aim at this object's position at this moment, not where it moves later.
        StartCoroutine(moveClone(clone, clone.transform.position, this.transform.position));
        StartCoroutine(moveCloneAndDestroy(clonePrefabTemp, clonePrefabTemp.transform.position, this.transform.position));
    }

    /// <summary>
    /// Turns the shockwave filter off again one second after the summon.
    /// </summary>
    IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_Distortion_ShockWave")).enabled = false;
    }

    IEnumerator moveClone(GameObject clone, Vector3 startPos, Vector3 endPos)
    {
        float i = 0.0f;
        float time = 0.3f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            // At 60 frames per second, i grows about 0.056 a frame, so the move takes about 18
            // frames. Lerp clamps i above 1, so the last frame lands exactly on endPos.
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

        // Only the spawned copy is destroyed; the clone object stays for reuse.
        Destroy(clone);
    }

}
