using UnityEngine;

/// <summary>
/// Keeps the rounds of the tutorial world: draws the world at scene start, starts the tutorial at the
/// level chosen in level select when Begin is pressed, reloads the world for a redo or the next
/// level, and leaves tutorial mode when the tutorial is over.
/// </summary>
public class GameMetaManager : MonoBehaviour {
	// Set by the Begin button
	public bool beginLevel = false;
	private Tutorial_Manager tutorial;
	// Whether Begin has started a level in this load of the world
	private bool levelRunning = false;

	void Start () {
		tutorial = GetComponent<Tutorial_Manager>();
		// Each entry to the world starts with the input flags as the first one has them
		EasyTouch_FreeCam.inMenu = true;
		EasyTouch_FreeCam.inTutorialMode = EasyTouch_FreeCam.inTutorialMenu = false;
		GetComponent<GraphManager>().GenerateGraphs();
		GetComponent<NeonLineRendering>().DrawNeonLines();
	}

	void Update () {
		if (beginLevel) {
			beginLevel = false;
			if (levelRunning)
				return;
			levelRunning = true;
			EasyTouch_FreeCam.inTutorialMode = true;
			tutorial.StartCoroutine(tutorial.BeginTutorialFromCoroutine());
		}
	}

	public void StartNewLevel(leveltype type) {
		// The level being played, once one runs; before that, the one chosen
		if (tutorial.currentState != Tutorial_Manager.TUTORIAL_STATE.NOT_IN_TUTORIAL)
			LevelSelectionManager.levelToLoad = tutorial.currentState;
		if (type == leveltype.newLevel)
			LevelSelectionManager.levelToLoad++;
		Application.LoadLevel("ThermoWorld");
	}

	public void FinishedTutorial() {
		EasyTouch_FreeCam.inTutorialMode = false;
	}
}
