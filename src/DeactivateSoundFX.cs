/*
 * Binds a UI checkbox to the main camera's AudioSource mute. Awake applies MenuSettings.playSfx to
 * both, and OnActivate copies the checkbox back.
 */
using UnityEngine;

public class DeactivateSoundFX : MonoBehaviour
{
	private UICheckbox sfxCheckBox;

	void Awake() {
		Camera.main.GetComponent<AudioSource> ().mute = !MenuSettings.playSfx;
		sfxCheckBox = GetComponent<UICheckbox> ();
		sfxCheckBox.isChecked = MenuSettings.playSfx;
	}

	void OnActivate() {
		if (sfxCheckBox != null) {
			Camera.main.GetComponent<AudioSource>().mute = !sfxCheckBox.isChecked;
			MenuSettings.playSfx = sfxCheckBox.isChecked;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
