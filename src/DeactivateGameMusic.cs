/*
 * Binds a UI checkbox to the mute state of mainBackgroundMusic. Awake applies
 * MenuSettings.playMusic to the mute state and to the checkbox. OnActivate copies the checkbox
 * back to both.
 */
using UnityEngine;

public class DeactivateGameMusic : MonoBehaviour
{
	private UICheckbox mainMusicCheckBox;

	void Awake() {
		GameObject.Find ("mainBackgroundMusic").GetComponent<AudioSource> ().mute = !MenuSettings.playMusic;
		mainMusicCheckBox = GetComponent<UICheckbox> ();
		mainMusicCheckBox.isChecked = MenuSettings.playMusic;
	}

	void OnActivate()
	{
		if (mainMusicCheckBox != null) {
			GameObject.Find("mainBackgroundMusic").GetComponent<AudioSource> ().mute = !mainMusicCheckBox.isChecked;
			MenuSettings.playMusic = mainMusicCheckBox.isChecked;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
