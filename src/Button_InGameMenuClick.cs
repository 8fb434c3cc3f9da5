/*
 * Toggles the in-game menu: each click flags a button press, flips EasyTouch_FreeCam.inMenu (after
 * 0.3 s when leaving the menu) and plays the panel clip backward or forward by showMenu, which
 * DoAnimation then flips.
 */
using UnityEngine;
using System.Collections;

public class Button_InGameMenuClick : MonoBehaviour {

	public GameObject menuPanel;
	
	public bool showMenu = true;
	
	void Start () {
		
		showMenu = true;
	}
	
	void OnClick() {
		
		EasyTouch_FreeCam.buttonPress = true;
		
		StartCoroutine(ToggleInMenu());
		
		DoAnimation();
	}
	
	public void DoAnimation(){
		if(showMenu) {
			menuPanel.animation["InGameMenuAnimation"].speed = -1;
			// Reverse playback starting at 0.25 s runs the clip back toward its start.
			menuPanel.animation["InGameMenuAnimation"].time = .25f;
			menuPanel.animation.Play("InGameMenuAnimation");
		}
		else{
			menuPanel.animation["InGameMenuAnimation"].speed = 1;
			menuPanel.animation["InGameMenuAnimation"].time = 0;
			menuPanel.animation.Play("InGameMenuAnimation");
		}
		
		showMenu = !showMenu;
	}

	IEnumerator ToggleInMenu(){
		
		if(EasyTouch_FreeCam.inMenu){
			yield return new WaitForSeconds(.3f);
		}
		
		EasyTouch_FreeCam.inMenu = !EasyTouch_FreeCam.inMenu;
	}
}
