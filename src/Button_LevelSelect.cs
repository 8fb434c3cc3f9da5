using UnityEngine;

public class Button_LevelSelect : MonoBehaviour {
	
	private bool startWasClicked = false;
	private float timeBeginClick;
	private float timeTillLoadBegin = 1.5f;

	public GameObject levelLock;
	public GameObject[] thermoBadges;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (startWasClicked)
		{
			//gradually lower the main music as we transition to the game scene
			Camera.main.GetComponent<AudioSource>().volume -= .003f;
			
			if (Time.time - timeBeginClick >= timeTillLoadBegin)
			{
				//once everything is done... cut music and load
				Camera.main.GetComponent<AudioSource>().volume = 0;
				// Cleared first so later frames do not request the load again.
				startWasClicked = false;
				// Button i of the level select is level i+1.
				LevelSelectionManager.levelToLoad = (Tutorial_Manager.TUTORIAL_STATE)(System.Array.IndexOf(GameObject.Find("ADA").GetComponent<LevelSelectionManager>().allLevelButons, this) + 1);
				Application.LoadLevel("ThermoWorld");
			}
		}
	}
	
	void OnClick()
	{
		// An active lock means the level is locked, so the click is ignored.
		if (levelLock.activeSelf == false) {
			//Turn the cameras for level select screen and main menu off and switch to the loading screen
			GameObject.Find("LevelSelection UI").GetComponentInChildren<UICamera>().enabled = false;
			GameObject.Find("LevelSelection UI").GetComponentInChildren<Camera>().enabled = false;
			GameObject.Find("Main Menu UI").GetComponentInChildren<Camera>().enabled = false;
			GameObject.Find("Main Menu UI").GetComponentInChildren<UICamera>().enabled = false;
			GameObject.Find("Loading UI").GetComponentInChildren<Camera>().enabled = true;

			startWasClicked = true;
			timeBeginClick = Time.time;
		}
	}
}
