/*
 * Shows, hides and rewrites the status panel labels in response to ThermoEvents. Start subscribes
 * both handlers and looks up the panels and text labels by name, and OnDestroy removes the
 * handlers.
 */
using UnityEngine;


public class HudLabelsController : MonoBehaviour {
	
	// Thermostat panel members
	GameObject positionPanel;
	GameObject levelPanel;
	GameObject energyTotalsPanel;
	
	GameObject positionLabel;
	GameObject levelLabel;
	GameObject energyTotalsLabel;
	
	UILabel positionTextLabel;
	UILabel levelHeaderTextLabel;
	UILabel levelTextLabel;
	UILabel energyTotalsTextLabel;
		
	/// <summary>
	/// Toggles the whole panel that holds a label; label types without a case here, such as
	/// levelHeaderLabel, are ignored.
	/// </summary>
	private void SetLabelVisibility(ThermoUILabels labelType, bool isVisible)
	{
        switch(labelType)
        {
            case ThermoUILabels.positionLabel:
                positionPanel.SetActive(isVisible);
            break;
            case ThermoUILabels.levelLabel:
                levelPanel.SetActive(isVisible);
            break;
            case ThermoUILabels.energyTotalsLabel:
                energyTotalsPanel.SetActive(isVisible);
            break;
        }
	}
	
	/// <summary>
	/// Sets the text on one of four labels; any other label type is ignored.
	/// </summary>
	private void SetLabelText(ThermoUILabels labelType, string labelText)
	{
        switch(labelType)
        {
            case ThermoUILabels.positionLabel:
                positionTextLabel.text = labelText;
            break;
            case ThermoUILabels.levelHeaderLabel:
                levelHeaderTextLabel.text = labelText;
            break;            
            case ThermoUILabels.levelLabel:
                levelTextLabel.text = labelText;
            break;
            case ThermoUILabels.energyTotalsLabel:
                energyTotalsTextLabel.text = labelText;
            break;
        }
	}	
	
	// Use this for initialization
	void Start () {
		
		ThermoEvents.LabelVisibilityChange += SetLabelVisibility;
		ThermoEvents.LabelTextChange += SetLabelText;
		
		// GameObject.Find returns null when no object has the exact scene name, so renaming any of
		// these objects breaks the lookup.
		positionPanel = GameObject.Find("StatusViewPositionPanel");
		levelPanel = GameObject.Find("StatusViewGoalPanel");
		energyTotalsPanel = GameObject.Find("StatusViewEnergyTotalsPanel");
		
		positionTextLabel = GameObject.Find("PositionStatusLabel").GetComponent<UILabel>();
		levelHeaderTextLabel = GameObject.Find("GoalHeaderLabel").GetComponent<UILabel>();
		levelTextLabel = GameObject.Find("GoalStatusLabel").GetComponent<UILabel>();
		energyTotalsTextLabel = GameObject.Find("HeatWorkStatusLabel").GetComponent<UILabel>();
		
	}
	
	/// <summary>
	/// Unsubscribes so the events no longer call into this component after it is destroyed.
	/// </summary>
	void OnDestroy() {
		ThermoEvents.LabelVisibilityChange -= SetLabelVisibility;
		ThermoEvents.LabelTextChange -= SetLabelText;
	}
}
