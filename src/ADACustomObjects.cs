/*
 * Keeps the ADA object alive across scene loads and links four button events to logging handlers.
 * Each handler wraps the event's value in an action record and passes it to
 * DataCollection.LogPlayerAction. OnDestroy detaches the same handlers.
 */
using UnityEngine;

public class ADACustomObjects : MonoBehaviour {
	
	void Awake() {

		// Keeping ADA across scene loads keeps these subscriptions, and the LevelSelectionManager
		// found on ADA, in place after a level loads.
		DontDestroyOnLoad(GameObject.Find("ADA"));
		
		// Subscribe this object to each data emission event.
		Button_ConstraintClick.constraintClickEvent += new Button_ConstraintClick.ConstraintDataLoggerEvent(logConstraintChange);
		// The heat and work club buttons share one handler; the bool they pass picks the label.
		Button_HeatClubSelect.buttonClick += new Button_HeatClubSelect.EnergyRangeButtonClick(logHeatWorkChange);
		Button_WorkClubSelect.buttonClick += new Button_WorkClubSelect.EnergyRangeButtonClick(logHeatWorkChange);
		Button_EnergyHit.buttonClickWithAmount += new Button_EnergyHit.EnergySelectionButtonClickWithAmount(logEnergyChange);
	}

	void OnDestroy() {

		// Unsubscribe this object from each emission event
		Button_ConstraintClick.constraintClickEvent -= new Button_ConstraintClick.ConstraintDataLoggerEvent(logConstraintChange);
		// A fresh delegate still detaches the handler, because delegate equality compares target
		// and method. Without this, the static events would keep calling a destroyed component.
		Button_HeatClubSelect.buttonClick -= new Button_HeatClubSelect.EnergyRangeButtonClick(logHeatWorkChange);
		Button_WorkClubSelect.buttonClick -= new Button_WorkClubSelect.EnergyRangeButtonClick(logHeatWorkChange);
		Button_EnergyHit.buttonClickWithAmount -= new Button_EnergyHit.EnergySelectionButtonClickWithAmount(logEnergyChange);
	}

	// Player constraint change event.
	void logConstraintChange(string aNewConstraint) {
		DataCollection.LogPlayerAction(new ADAPlayerConstraintToggle(aNewConstraint));
	}
	
	// Player Heat/Work change event.
	void logHeatWorkChange(bool work) {
		string heat_or_work;

		// true becomes "Work", and false becomes "Heat".
		if(work) {
			heat_or_work = "Work";
		}
		else {
			heat_or_work = "Heat";
		}

		DataCollection.LogPlayerAction(new ADAPlayerHeatWorkToggle(heat_or_work));
	}
	
	// Player energy change event.
	void logEnergyChange(float amount) {
		DataCollection.LogPlayerAction(new ADAPlayerEnergyToggle(amount));
	}
}
