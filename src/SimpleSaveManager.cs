/*
 * Keeps the name of the last played scene in PlayerPrefs under the lastScene key. Every scene
 * except the main menu writes its name on Start. The menu can hide a GUI element when nothing is
 * saved, and every Start reports the scene name to Steam achievements.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class SimpleSaveManager : MonoBehaviour {

	public static string prefsSceneKey = "lastScene";

	public GameObject GuiElementToHide;

	void Awake()
	{
		

		 // Reads and logs the Steam persona name only when the Steam manager reports it is
		 // initialized.
		 if (SteamManager.Initialized) {
			 string name = Steamworks.SteamFriends.GetPersonaName();
			 Debug.Log(name);
		 }

        if (GuiElementToHide != null)
        {
            // The element is shown first and hidden only when the stored name is empty, which is
            // also what GetString returns for a key that was never set.
            GuiElementToHide.SetActive(true);
            print(PlayerPrefs.GetString(prefsSceneKey));
            if (PlayerPrefs.GetString(prefsSceneKey) == string.Empty)
            {
                GuiElementToHide.SetActive(false);
            }
        }
	}

	// Use this for initialization
	void Start () {

        if (SceneManager.GetActiveScene().name != "000 - DreamAlone-MainMenu")
        {
            saveSceneName();
        }
		

        DASteamWrapper.SteamAchievements.finishedLevelNamed(SceneManager.GetActiveScene().name);
	}

	// Update is called once per frame
	void Update () {
	
	}

    void saveSceneName()
    {
        PlayerPrefs.SetString(prefsSceneKey, SceneManager.GetActiveScene().name);
        Debug.Log("Scene Saved", gameObject);
    }

    public static string getLastSavedSceneName()
    {
        return PlayerPrefs.GetString(prefsSceneKey);
    }

    /// <summary>
    /// An empty string counts as no save for the check in Awake.
    /// </summary>
    public void resetSavedSceneName()
    {
        PlayerPrefs.SetString(prefsSceneKey, string.Empty);
    }
    

}
