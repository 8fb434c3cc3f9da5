using UnityEngine;

public class Button_PlayGame : MonoBehaviour {
	private bool startWasClicked = false;
	private float timeBeginClick;
	private float timeTillLoadBegin = 1.5f;

	void OnClick()
	{
		// Play stays inert until login succeeds.
		if (Button_Login.isLoggedIn == false) {
			return;
		}

		GameObject.Find("Main Menu UI").GetComponentInChildren<Camera>().enabled = false;
		GameObject.Find("Loading UI").GetComponentInChildren<Camera>().enabled = true;

		startWasClicked = true;
		timeBeginClick = Time.time;
	}
	
	void Update()
	{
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
				Application.LoadLevel("GameScreen");
			}
		}
	}
}
