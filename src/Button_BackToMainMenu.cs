using UnityEngine;

public class Button_BackToMainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Objects are looked up by name on each click. A renamed object makes Find return null, and
	/// the following call throws.
	/// </summary>
	void OnClick()
	{
		//Set the camera on for Main Menu, and disable camera for level select screen
		GameObject.Find("LevelSelection UI").GetComponentInChildren<UICamera>().enabled = false;
		GameObject.Find("LevelSelection UI").GetComponentInChildren<Camera>().enabled = false;
		GameObject.Find("Main Menu UI").GetComponentInChildren<Camera>().enabled = true;
		GameObject.Find("Main Menu UI").GetComponentInChildren<UICamera>().enabled = true;
	}
}
