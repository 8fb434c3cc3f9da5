/*
 * Handles a level-start click: it flags a button press, leaves the menu, lowers the background
 * music to 0.115, acts on beginState, then replays the feedback panel animation from its start.
 */
using UnityEngine;

public class Button_BeginLevel : MonoBehaviour {

    public int beginState;
	private GameObject globalObj;
	private GameObject feedbackPanel;
	
	void Start () {
		
		globalObj = GameObject.FindGameObjectWithTag("GlobalTag");
		feedbackPanel = GameObject.Find("FeedBackPanel");
		beginState = 0;
	}
	
	void OnClick() {
		
		EasyTouch_FreeCam.buttonPress = true;
		EasyTouch_FreeCam.inMenu = false;
		GameObject.Find("mainBackgroundMusic").GetComponent<AudioSource>().volume = .115f;
		// State 0 only sets beginLevel on GameMetaManager, 1 redoes the level and 2 starts a new
		// one; any other value also skips the animation below.
		switch (beginState){
			case 0:
				globalObj.GetComponent<GameMetaManager>().beginLevel = true;
				break;
			case 1:
				GameObject.FindGameObjectWithTag("GlobalTag").GetComponent<GameMetaManager>().StartNewLevel(leveltype.redoLevel);
				break;
			case 2:
				GameObject.FindGameObjectWithTag("GlobalTag").GetComponent<GameMetaManager>().StartNewLevel(leveltype.newLevel);
				break;
			default:
				break;
			
		}
		if(beginState >= 0 && beginState <=2){
			feedbackPanel.animation["FeedbackModal"].speed = 1;
			feedbackPanel.animation["FeedbackModal"].time = 0;
			feedbackPanel.animation.Play("FeedbackModal");
		}
	}
	void Update () {
		
	}
}
