/*
 * Holds the main menu's new-game Button; Start re-reads it from its own GameObject, and StartLevel
 * loads the first level, "001".
 */
using UnityEngine;
using UnityEngine.UI;

namespace PlatformerPro{
public class MainMenu : MonoBehaviour{

	public Button newGame;

	// Use this for initialization
	void Start () {
	
		newGame = newGame.GetComponent<Button>();
	}


	public void StartLevel (){
		UnityEngine.SceneManagement.SceneManager.LoadScene("001");
	}


}
}
