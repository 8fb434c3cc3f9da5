using UnityEngine;

public class Check_MainMusic : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnActivate() {
		// Checked unmutes the menu music. Both assignments take the same value.
		MenuSettings.playMusic = Camera.main.GetComponent<AudioSource>().mute = !GetComponent<UICheckbox>().isChecked;
	}
	
	void Update () {
	
	}
}
