using UnityEngine;

public class Check_MainMusic : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnActivate() {
		// Checked unmutes the menu music, and playMusic keeps the choice for the game scenes.
		Camera.main.GetComponent<AudioSource>().mute = !GetComponent<UICheckbox>().isChecked;
		MenuSettings.playMusic = GetComponent<UICheckbox>().isChecked;
	}
	
	void Update () {
	
	}
}
