/*
 * Copies the checkbox into MenuSettings.playSfx when it is toggled, and sets the box back from
 * that flag after each scene load.
 */
using UnityEngine;

public class Check_SFX : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnActivate () {
		MenuSettings.playSfx = GetComponent<UICheckbox>().isChecked;
	}
	
	void OnLevelWasLoaded(int level) {
		GetComponent<UICheckbox>().isChecked = MenuSettings.playSfx;
	}
	
	void Update () {
	
	}
}
