/*
 * Quits the application when its object gets an OnClick message.
 */
using UnityEngine;

public class Button_KillGame : MonoBehaviour {
	void OnClick()
	{
		Application.Quit();
	}

}
