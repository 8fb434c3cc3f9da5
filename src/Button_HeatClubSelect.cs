using UnityEngine;


/// <summary>
/// Heat club button, the twin of Button_WorkClubSelect. isDisabled is static, so one constraint check
/// enables or disables every heat button at once.
/// </summary>
public class Button_HeatClubSelect : MonoBehaviour
{
	public GameObject activeBack;
	public GameObject inactiveBack;
	public bool isActive;
	public static bool isDisabled;
	private bool previousDisable;

	public delegate void EnergyRangeButtonClick (bool work);
	public static event EnergyRangeButtonClick buttonClick;
	
	Tutorial_Manager tutorial;
	GUIManager globalGui;
	GlobalValues globalVals;

	// Use this for initialization
	void Start ()
	{
		globalGui = GameObject.FindGameObjectWithTag("GlobalTag").GetComponent("GUIManager") as GUIManager;
		globalVals = GameObject.FindGameObjectWithTag("GlobalTag").GetComponent("GlobalValues") as GlobalValues;
		tutorial = GameObject.FindGameObjectWithTag("GlobalTag").GetComponent<Tutorial_Manager>();
	}

	void Update ()
	{
		// Clear club button selection if club conflicts with a constraint (disable it)
		if (globalVals.selectedConstraint != null) {
			// Constraints named "S+" or "S-" disable heat clubs, since no heat crosses constant
			// entropy. With no constraint selected, isDisabled keeps its last value.
			isDisabled = globalVals.selectedConstraint.constraint_name == "S+" || 
				globalVals.selectedConstraint.constraint_name == "S-";
		}

		// Each frame an inactive button shows its inactive background: scale 50 is visible, and
		// 0.01 all but hides it.
		if (!isActive) {
			inactiveBack.transform.localScale = new Vector3(50f, 50f, 0f);
			activeBack.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		}

		// The colour and enable switch runs only when the disabled state changes. previousDisable
		// starts false, so nothing happens until the first disable.
		if (previousDisable != isDisabled) {
			if (isDisabled) {
				GetComponent<UIButton>().enabled = false;
				activeBack.GetComponent<UISlicedSprite>().color = new Color(60f/255, 60f/255, 60f/255, 1f);
				inactiveBack.GetComponent<UISlicedSprite>().color = new Color(60f/255, 60f/255, 60f/255, 1f);
				// A disabled club is dropped from the selection. Re-enabling selects it again only
				// if this button is still marked active.
				if (isActive) 
					globalVals.selectedClub = string.Empty;
			} else {
				GetComponent<UIButton>().enabled = true;
				activeBack.GetComponent<UISlicedSprite>().color = Color.white;
				inactiveBack.GetComponent<UISlicedSprite>().color = Color.white;
				if (isActive) {
					globalVals.selectedClub = name;
					globalVals.isWork = false;
				}
			}

			previousDisable = isDisabled;
		}
	}

	void OnClick ()
	{
		if (isDisabled) return;

		isActive = !isActive;

		if (isActive) {
			activeBack.transform.localScale = new Vector3(50f, 50f, 0f);
			inactiveBack.transform.localScale = new Vector3(0.01f, 0.01f, 1f);

			// Raising buttonClick needs at least one subscriber, and selectedConstraint must be
			// set here.
			buttonClick(false);
			globalVals.isWork = false; // activate heat club
			globalVals.selectedConstraint.Glow();
		}

		// Tell EasyTouch that you have pressed a button.
		EasyTouch_FreeCam.buttonPress = true;

		// Update selected club; a club switched off leaves none selected
		globalVals.selectedClub = isActive ? name : string.Empty;


		Button_HeatClubSelect heatButton;
		// Every heat button is switched off. Only one named the same as this button is skipped.
		foreach (GameObject button in globalGui.heatClubButtons) {
			heatButton = button.GetComponent<Button_HeatClubSelect>();

			// Deactivate other club buttons
			if (button.name != name) {
				heatButton.isActive = false;
				heatButton.inactiveBack.transform.localScale = new Vector3(50f, 50f, 0f);
				heatButton.activeBack.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
			}
		}


		Button_WorkClubSelect workButton;
		// Other work buttons are switched off. This one keeps the state it just toggled to.
		foreach (GameObject button in globalGui.workClubButtons) {
			workButton = button.GetComponent<Button_WorkClubSelect>();
			
			// Deactivate other club buttons
			if (button.name != name) {
				workButton.isActive = false;
				workButton.inactiveBack.transform.localScale = new Vector3(50f, 50f, 0f);
				workButton.activeBack.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
			}
		}
	}
}
