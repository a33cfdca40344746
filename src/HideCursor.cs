/*
 * Hides the mouse cursor and locks it to the window as soon as the object wakes.
 */
using UnityEngine;

public class HideCursor : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}
	
}
