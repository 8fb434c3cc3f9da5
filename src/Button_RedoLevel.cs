using UnityEngine;

/// <summary>
/// Setting buttonPress stops the free camera from hiding the UI cameras for this touch.
/// </summary>
public class Button_RedoLevel : MonoBehaviour
{
	// Script for Redo level button in UI
	void OnClick ()
	{
		// Tell EasyTouch that you have pressed a button.
		EasyTouch_FreeCam.buttonPress = true;
		// The Button_BeginLevel beside this one redoes the level.
		GetComponent<Button_BeginLevel>().beginState = 1;
	}
}
