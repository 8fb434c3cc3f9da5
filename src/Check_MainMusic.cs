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
	
	void OnLevelWasLoaded(int level) {
		// The menu shown again: the box and the new scene's music follow the choice made in a game.
		// The box lives under ADA, kept in every scene; in a game the main camera's source plays
		// the effects, which follow the Sound box.
		if (level == 0) {
			GetComponent<UICheckbox>().isChecked = MenuSettings.playMusic;
			Camera.main.GetComponent<AudioSource>().mute = !MenuSettings.playMusic;
		}
	}
	
	void Update () {
	
	}
}
