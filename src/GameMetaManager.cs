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

	void Start () {
		tutorial = GetComponent<Tutorial_Manager>();
		GetComponent<GraphManager>().GenerateGraphs();
		GetComponent<NeonLineRendering>().DrawNeonLines();
	}

	void Update () {
		if (beginLevel) {
			beginLevel = false;
			EasyTouch_FreeCam.inTutorialMode = true;
			tutorial.StartCoroutine(tutorial.BeginTutorialFromCoroutine());
		}
	}

	public void StartNewLevel(leveltype type) {
		if (type == leveltype.newLevel)
			LevelSelectionManager.levelToLoad++;
		Application.LoadLevel("ThermoWorld");
	}

	public void FinishedTutorial() {
		EasyTouch_FreeCam.inTutorialMode = false;
	}
}
