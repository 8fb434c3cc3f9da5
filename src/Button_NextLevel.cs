using UnityEngine;

public class Button_NextLevel : MonoBehaviour
{
	// Script for next level button in UI
	void OnClick ()
	{
		// Tell EasyTouch that you have pressed a button.
		EasyTouch_FreeCam.buttonPress = true;
		// The Button_BeginLevel beside this one starts the next level.
		GetComponent<Button_BeginLevel>().beginState = 2;
		// Leaving the level lowers the music to 0.115 volume.
		GameObject.Find ("mainBackgroundMusic").GetComponent<AudioSource> ().volume = .115f;
	}
}
