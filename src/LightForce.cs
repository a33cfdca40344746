/*
 * Toggles a light on the character with a key or a controller button, as long as the item count
 * for itemType is above zero. Awake finds the character's ItemManager and picks a controller
 * mapping from the connected joystick names. Update then chooses the button by platform and
 * controller and flips the light. Turning the light on flashes the screen, plays a sound, reports
 * to Steam, and starts a coroutine that consumes one item per second and turns the light off when
 * the count reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using PlatformerPro;



[RequireComponent(typeof(AudioSource))]
public class LightForce : MonoBehaviour
{
    /// <summary>
    /// Set from joystick name lengths in Awake; they choose which joystick 1 button toggles the
    /// light on Windows-family platforms.
    /// </summary>
    private int Xbox_One_Controller;
    private int PS4_Controller;
    public GameObject characterLight;
    private AudioSource audioFX;
    public AudioClip startEffects;

    public PlatformerPro.Character character;
	private ItemManager itemManager;
    public int maxPower;
    public GameObject counter;

    private bool isLightActive;
    private Coroutine drain;

    public string itemType = "ENERGY_LIGHT";

    void Awake()
	{
		
		
		if (character == null)
		{
			character = FindObjectOfType<PlatformerPro.Character>();
		}
		
		itemManager = character.GetComponent<ItemManager>();
		
        // Each name of length 19 or 33 overwrites both flags, so with several joysticks the last
        // matching one wins. Any other length leaves both flags at 0, which selects the button 1
        // mapping.
        string[] names = Input.GetJoystickNames();
        for (int x = 0; x < names.Length; x++)
        {
            print(names[x].Length);
            if (names[x].Length == 19)
            {
                print("PS4 CONTROLLER IS CONNECTED");
                PS4_Controller = 1;
                Xbox_One_Controller = 0;
            }
            if (names[x].Length == 33)
            {
                print("XBOX ONE CONTROLLER IS CONNECTED");
                PS4_Controller = 0;
                Xbox_One_Controller = 1;
            }
        }
        
	}

    // Use this for initialization
    void Start()
    {
        audioFX = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // On macOS the toggle is v or joystick button 17. Presses are ignored while the item count
        // is zero.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (Input.GetKeyDown("v") || Input.GetKeyDown("joystick 1 button 17"))
            {
                if (itemManager.ItemCount(itemType)>0)
                {
                    if (isLightActive == false)
                    {
                        activateLight();
                    }
                    else
                    {
                        deactivateLight();
                    }
                }
            }
        }

        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86 || Application.platform == RuntimePlatform.Switch || Application.platform == RuntimePlatform.XboxOne)
        {
            // The PS4 flag selects button 2; every other case uses button 1.
            if (PS4_Controller == 1)
            {
                if (Input.GetKeyDown("v") || Input.GetKeyDown("joystick 1 button 2"))
                {
                    if (itemManager.ItemCount(itemType) > 0)
                    {
                        if (isLightActive == false)
                        {
                            activateLight();
                        }
                        else
                        {
                            deactivateLight();
                        }
                    }
                }
            } else {
                if (Input.GetKeyDown("v") || Input.GetKeyDown("joystick 1 button 1"))
                {
                    if (itemManager.ItemCount(itemType) > 0)
                    {
                        if (isLightActive == false)
                        {
                            activateLight();
                        }
                        else
                        {
                            deactivateLight();
                        }
                    }
                }
            }
            
        }
        }

    /// <summary>
    /// The flag is set before the drain coroutine starts, because that coroutine consumes items
    /// only while the flag is true. A drain from an earlier turn may still be in its wait, so it is
    /// stopped first and one coroutine drains at a time.
    /// </summary>
    void activateLight()
    {
        CameraPlay.Hit(Color.white, 1f);
        isLightActive = true;
        audioFX.PlayOneShot(startEffects, 0.5f);
        characterLight.SetActive(true);
        DASteamWrapper.SteamAchievements.lightUsed();
        if (drain != null) StopCoroutine(drain);
        drain = StartCoroutine(subtractionForceValue());
    }

    void deactivateLight()
    {
        isLightActive = false;
        characterLight.SetActive(false);
    }

    //charge user gauge when light is closed
    IEnumerator addForceValue()
    {
		for (int i = itemManager.ItemCount (itemType); i <= itemManager.ItemMax (itemType); i++)
		{

            if (isLightActive == false)
            {
                yield return new WaitForSeconds(1.0f);
				itemManager.SetItemCount (itemType,i);

				print(itemManager.ItemCount (itemType));

                counter.GetComponent<Text>().text = itemManager.ItemCount (itemType).ToString();
            }
        }
    
    }

    //subtraction user durability 
    IEnumerator subtractionForceValue()
    {
			// Runs at most ItemMax + 1 passes. Each pass with the light on waits one second and
			// consumes one item, so a count of 3 turns the light off after about 3 seconds. Once
			// the light is off, the remaining passes skip the wait and the coroutine ends in that
			// frame.
			for (int i = itemManager.ItemMax (itemType); i >= 0; i--)
			{
            if (isLightActive)
            {
                yield return new WaitForSeconds(1.0f);
				
				itemManager.ConsumeItem (itemType, 1);
				print(itemManager.ItemCount (itemType));

							
				if (itemManager.ItemCount (itemType) == 0)
				{
                    deactivateLight();
                }
            }
        }
    
    }


}
