/*
 * Flags a button press, then loads the MainMenu scene on click.
 */
using UnityEngine;

public class Button_QuitToMainMenu : MonoBehaviour {

	void OnClick() {
		
		EasyTouch_FreeCam.buttonPress = true;
		Application.LoadLevel("MainMenu");
	}
}
