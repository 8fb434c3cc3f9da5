/*
 * Routes the main menu's start button. Before login, it hides the main UI camera and raises
 * showLogin. After login, it hands the login name to LevelSelectionManager and switches cameras to
 * level selection. Update keeps the main UI camera off outside the MainMenu scene or while a load
 * runs.
 */
using UnityEngine;

public class Button_Login : MonoBehaviour {
	public LoginGUI ADAGUI;
	public UICamera mainUICamera;
	public UICamera loadLevelUICamera;
	/// <summary>
	/// While true, Update will not turn the main UI camera back on.
	/// </summary>
	public static bool showLogin;

	public static bool isLoggedIn = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick()
	{
		if (isLoggedIn)
		{
			mainUICamera.enabled = false;
			GameObject.Find("Main Menu UI").GetComponentInChildren<Camera>().enabled = false;
			
			// This reads saved progress for this login name before the level selection cameras are
			// shown.
			GameObject.Find("ADA").GetComponent<LevelSelectionManager>().SetupLevelSelection(ADAGUI.loginName);
			GameObject.Find("LevelSelection UI").GetComponentInChildren<Camera>().enabled = true;
			GameObject.Find("LevelSelection UI").GetComponentInChildren<UICamera>().enabled = true;

		}
		else
		{
			mainUICamera.enabled = false;
			showLogin = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.isLoadingLevel || Application.loadedLevelName != "MainMenu")
		{
			if (mainUICamera.enabled == true)
			{
				mainUICamera.enabled = false;
			}
			
			return;
		}
		
		// This turns the main UI camera back on only if no other UI holds input: the camera is
		// off, the level camera is off and the login is closed.
		if (mainUICamera.enabled == false && loadLevelUICamera.enabled == false && !showLogin)
		{
			mainUICamera.enabled = true;
		}
		
		if (isLoggedIn) {
			GetComponentInChildren<UILabel>().text = "Level\nSelect";
		}
	}
	
	void OnLevelWasLoaded(int level)
	{
		// Scene index 0 is the menu. Cameras are turned back on here because leaving the menu
		// switched them off.
		if (Application.loadedLevel == 0)
		{
			if (isLoggedIn) {
				GetComponentInChildren<UILabel>().text = "Level\nSelect";
			}
			
			GameObject.Find("Main Menu UI").GetComponentInChildren<Camera>().enabled = true;
			GameObject.Find("Main Menu UI").GetComponentInChildren<UICamera>().enabled = true;
		}
	}
}
