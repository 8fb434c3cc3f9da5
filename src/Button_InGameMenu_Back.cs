/*
 * Closes the menu by clearing inMenu and running the menu button's DoAnimation toggle.
 */
using UnityEngine;

public class Button_InGameMenu_Back : MonoBehaviour {

	void OnClick() {
		
		EasyTouch_FreeCam.buttonPress = true;
		EasyTouch_FreeCam.inMenu = false;
		
		GameObject.Find("InGameMenuButton").GetComponent<Button_InGameMenuClick>().DoAnimation();
	}
}
