/*
 * Damages the player who stays inside a 2D trigger area for a set number of seconds. A
 * Player-tagged collider entering the trigger turns on a drunk camera filter and sets a flag.
 * While the flag is set, Update starts a countdown coroutine whenever none is running, and a
 * countdown that reaches zero damages the character and reports the hazard to Steam. Leaving
 * clears the flag and the filter, and the running countdown stops at its next check.
 */
using UnityEngine;
using System.Collections;
using PlatformerPro;

public class WGGasRegion : MonoBehaviour {
    public GameObject MainCamera;

    public int TimerValue;
    public CharacterHealth character;
	
	protected bool isRunTimer;
	protected bool isCounting;
	protected DamageInfo damageInfo;
	
    public int damageAmount = 0;

	[Header("Damage")]
	[Tooltip("Damage type that breath causes. Use AUTO_KILL if you want losing breath to mean immediate death.")]
	public DamageType damageType;

    // Use this for initialization
    void Start () {
        if (MainCamera == null)
        {
            MainCamera = GameObject.Find("Main Camera");
        }

        if (character == null)
        {
            // Falls back to the scene object named MainCharacter_v1 when no health component is
            // assigned.
            character = GameObject.Find("MainCharacter_v1").GetComponent<CharacterHealth>();
        }
        
		// Built once at Start with a zero direction vector, so changing damageAmount or damageType
		// afterwards has no effect on the damage dealt.
		damageInfo = new DamageInfo(damageAmount, damageType,Vector2.zero);


        isRunTimer = false;
        ((Behaviour)MainCamera.GetComponent("CameraFilterPack_FX_Drunk")).enabled = false;
        
	}

    // Update is called once per frame
    void Update () {
        if (isRunTimer && !isCounting)
        {
            StartCoroutine(subtractionTimeValue());
        }
	}

    // Deactivating the object stops its coroutines, so a countdown cut off that way no longer
    // counts as running.
    void OnDisable () {
        isCounting = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            isRunTimer = true;
            ((Behaviour)MainCamera.GetComponent("CameraFilterPack_FX_Drunk")).enabled = true;
        }
    }


    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            isRunTimer = false;
            ((Behaviour)MainCamera.GetComponent("CameraFilterPack_FX_Drunk")).enabled = false;
        }
    }

    IEnumerator subtractionTimeValue()
    {
        // With TimerValue 3 the loop runs for i = 3, 2, 1, 0 and waits one second before each
        // step, so damage lands about 4 seconds after the countdown starts. The flag is checked
        // before and after each wait.
        isCounting = true;
        for (int i = TimerValue; i >= 0; i--)
        {
            if (isRunTimer == false) break;
            yield return new WaitForSeconds(1.0f);
            if (isRunTimer == false) break;
            print(i);

            if (i==0)
            {
					
				character.Damage(damageInfo);
				DASteamWrapper.SteamAchievements.achievementForHazard(transform);

            }
            
        }
        isCounting = false;

    }

}
