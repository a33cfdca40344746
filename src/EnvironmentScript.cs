/*
 * Toggles the player between the main world and an alternative world while a green energy counter,
 * shown in a UI Text, stays above zero. Each frame Update reads the counter and, on Windows-family
 * and macOS platforms, listens for the action key, then calls
 * addOrRemoveCameraEffectsWhenClickAction. That call starts the timed enter or leave coroutine
 * and, on entry, a coroutine that consumes energy every 1.5 seconds. The static
 * isAddedCammeraEffect flag records whether the alternative world is on, and the coroutines check
 * it; pausing or running out of energy forces the leave path. Start must run before any toggle,
 * because it looks up the scene objects by name and hides them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using PlatformerPro;



[RequireComponent(typeof(AudioSource))]
public class EnvironmentScript : MonoBehaviour
{
    public GameObject forceButton;
    /// <summary>
    /// Frame countdown that all instances share because it is static. A toggle sets it to 100, and
    /// further presses are ignored until Update has counted it back to zero, about 100 frames
    /// later.
    /// </summary>
    private static int delayCounter = 0;
    private AnimatorStateInfo currentBaseState; 

    private GameObject mainWorld;
    private GameObject magicEnviro;
    private GameObject alternativeWorld;
    private GameObject mainCamera;
    private GameObject ghostSound;
    private GameObject counter;
    private int counterInt = 0;
    private int GUIInt;
    private Text greenCounter;
    private bool canUse;
    /// <summary>
    /// True while the alternative world is entered or being entered. It is static and so shared
    /// across instances; Start resets it to false so a reloaded scene begins in the main world.
    /// </summary>
    private static bool isAddedCammeraEffect = false;

    public string itemType = "ENERGY_GREEN";

    public AudioClip startEffects;
    public AudioClip stopEffects;
    private AudioSource audioFX;

    public PlatformerPro.Character character;
	private ItemManager itemManager;
	
	void Awake()
	{
		if (character == null)
		{
			character = FindObjectOfType<PlatformerPro.Character>();
		}
		
		// Awake runs before Start, so the character and its ItemManager are ready before any
		// toggle can consume items.
		itemManager = character.GetComponent<ItemManager>();
	}

    // Use this for initialization
    void Start()
    {
        isAddedCammeraEffect = false;

        audioFX = GetComponent<AudioSource>();

        // GameObject.Find only returns active objects, so these lookups must happen before the
        // SetActive(false) calls below hide them.
        mainWorld = GameObject.Find("MainWorld");
        alternativeWorld = GameObject.Find("AlternativeWorld");
        magicEnviro = GameObject.Find("MagicEnviro");
        mainCamera = GameObject.Find("Main Camera");
        counter = GameObject.Find("alternativeCounter");
        ghostSound = GameObject.Find("ghostSound");

        magicEnviro.SetActive(false);
        alternativeWorld.SetActive(false);
        ghostSound.SetActive(false);

        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_TV_Old_Movie_2")).enabled = false;
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_FX_Drunk2")).enabled = false;
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_TV_Horror")).enabled = true;
    }

    /// <summary>
    /// Reports whether energy remains by parsing the counter Text, for example "3" gives true and
    /// "0" gives false. It returns false while paused, which sends Update down the stop path.
    /// int.Parse throws if the text is not a whole number.
    /// </summary>
    bool canUseTheForce()
    {
		if (PlatformerPro.TimeManager.Instance.Paused){return false;}
		
        greenCounter = counter.GetComponent<Text>();
        counterInt = int.Parse(greenCounter.text);

        if (counterInt > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // Update is called once per frame
    void Update()
    {
		// Pausing while in the alternative world drops the player back to the main world.
		if (PlatformerPro.TimeManager.Instance.Paused &&isAddedCammeraEffect)
		{
			stopCameraEffektWhenUserDontHaveForce();
		}
		
        if (delayCounter > 0) delayCounter--;

        // Logs which of joystick 1 buttons 0 to 19 went down this frame.
        for (int i = 0; i < 20; i++)
        {
            if (Input.GetKeyDown("joystick 1 button " + i))
            {
                print("joystick 1 button " + i);
            }
        }

        canUse = canUseTheForce();

        if (canUse == false)
        {
            stopCameraEffektWhenUserDontHaveForce();
        }else{
            // On these platforms the toggle is the x key or joystick button 2; the macOS branch
            // below uses button 18 instead.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86 || Application.platform == RuntimePlatform.Switch || Application.platform == RuntimePlatform.XboxOne)
            {
                if (Input.GetKeyDown("x") || Input.GetKeyDown("joystick 1 button 2"))
                {
                    if (delayCounter <= 0)
                    {
                        delayCounter = 100;
                        addOrRemoveCameraEffectsWhenClickAction();
                    }
                }
            }

            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
            {
                if (Input.GetKeyDown("x") || Input.GetKeyDown("joystick 1 button 18"))
                {
                    if (delayCounter <= 0)
                    {
                        delayCounter = 100;
                        addOrRemoveCameraEffectsWhenClickAction();
                    }
                }
            }
        // On the console the delay after a toggle is cut to 10 frames.
        if (Application.platform == RuntimePlatform.XboxOne && delayCounter > 10)
            {
                delayCounter = 10;
            }

    }
    }

    /// <summary>
    /// Loops once per remaining unit: a counter of 3 runs for i = 2, 1, 0, and each pass waits 1.5
    /// seconds and consumes one item. counterInt is re-read from the Text every frame in Update, so
    /// writing counterInt - 1 lowers the shown value by one per tick. The flag is checked only
    /// before each wait, so leaving mid-wait still consumes that unit.
    /// </summary>
    IEnumerator subtractionForceValue()
    {
        int i = counterInt - 1;

        while (i >= 0)
        {
            if (isAddedCammeraEffect == false) break;

            yield return new WaitForSeconds(1.5f);
            greenCounter.text = (counterInt - 1).ToString();
			
			itemManager.ConsumeItem (itemType, 1);
            i--;
        }

    }

    /// <summary>
    /// The flag flips first, so Update and the running coroutines see the new state at once.
    /// Entering also starts the energy drain; leaving only starts the leave sequence.
    /// </summary>
    public void addOrRemoveCameraEffectsWhenClickAction()
    {
        if (isAddedCammeraEffect == false)
        {
            isAddedCammeraEffect = true;
            StartCoroutine(StartEffectsWithDelay());
            //subtraction user force
            StartCoroutine(subtractionForceValue());
        }
        else
        {
            isAddedCammeraEffect = false;
            StartCoroutine(StopEffectsWithDelay());
        }
    }

    /// <summary>
    /// Guarded by the flag, so calling this every frame while energy is zero starts the leave
    /// sequence only once.
    /// </summary>
    void stopCameraEffektWhenUserDontHaveForce()
    {
        if (isAddedCammeraEffect)
        {
            isAddedCammeraEffect = false;
            StartCoroutine(StopEffectsWithDelay());
        }
    }

    void activateParticleOnPlayer()
    {
        magicEnviro.SetActive(true);
    }

    void deactivateParticleOnPlayer()
    {
        magicEnviro.SetActive(false);
    }

    /// <summary>
    /// Main-world look: the old-movie filter and ghost sound go off, and the grayscale and horror
    /// filters go on. activateCameraEffects does the exact inverse.
    /// </summary>
    void deactivateCameraEffects()
    {
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_TV_Old_Movie_2")).enabled = false;
        ghostSound.SetActive(false);

        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_Color_GrayScale")).enabled = true;
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_TV_Horror")).enabled = true;

    }

    void activateCameraEffects()
    {
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_TV_Old_Movie_2")).enabled = true;
        ghostSound.SetActive(true);

        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_Color_GrayScale")).enabled = false;
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_TV_Horror")).enabled = false;
    }

    void showAlternativeWorld()
    {
        alternativeWorld.SetActive(true);
		// Every entry into the alternative world is reported to the Steam achievement wrapper.
		DASteamWrapper.SteamAchievements.enteredAlternativeReality();
    }

    void hideAlternativeWorld()
    {
        alternativeWorld.SetActive(false);
    }

    void showMainWorld()
    {
        mainWorld.SetActive(true);
    }

    void hideMainWorld()
    {
        mainWorld.SetActive(false);
    }

    /// <summary>
    /// Leave sequence: the sound and drunk filter start at once, the worlds and filters swap after
    /// 0.4 seconds, and the drunk filter ends 0.6 seconds later, one second in all.
    /// </summary>
    IEnumerator StopEffectsWithDelay()
    {
        //stopEffect sound
        audioFX.PlayOneShot(stopEffects, 2);

        deactivateParticleOnPlayer();
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_FX_Drunk2")).enabled = true;

        yield return new WaitForSeconds(0.4f);
        hideAlternativeWorld();
        showMainWorld();
        deactivateCameraEffects();

        yield return new WaitForSeconds(0.6f);

        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_FX_Drunk2")).enabled = false;

    }

    /// <summary>
    /// Enter sequence: the worlds swap after 1.5 seconds, unless the leave sequence has started by
    /// then, and the drunk filter ends 0.3 seconds after that.
    /// </summary>
    IEnumerator StartEffectsWithDelay()
    {
        //startEffect sound
        audioFX.PlayOneShot(startEffects, 2);

        activateParticleOnPlayer();
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_FX_Drunk2")).enabled = true;

        yield return new WaitForSeconds(1.5f);
        if (isAddedCammeraEffect == false) yield break;

        activateCameraEffects();
        showAlternativeWorld();
        hideMainWorld();

        yield return new WaitForSeconds(0.3f);
        ((Behaviour)mainCamera.GetComponent("CameraFilterPack_FX_Drunk2")).enabled = false;
		// Repeats Update's pause check once the swap has finished, so the leave sequence follows
		// if the game is paused at that moment.
		if (PlatformerPro.TimeManager.Instance.Paused &&isAddedCammeraEffect)
		{
			stopCameraEffektWhenUserDontHaveForce();
		}
    }




}
