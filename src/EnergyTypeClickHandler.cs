/*
 * Drives the heat/work toggle button. A tap, meaning a press and release during which the throttle
 * thumb barely moves and that doesn't run too long, asks to switch the energy selection. Under a
 * volume or internalEntropy constraint, LevelManager is told instead. Update tracks how far the
 * thumb has drifted since the press and cancels the tap once it drifts or lasts too long.
 * UpdateButtonText, subscribed to EnergyChange, sets the label to Q or W and recolours the button
 * and throttle sprites. Start depends on the named scene objects existing.
 */
using UnityEngine;


public class EnergyTypeClickHandler : MonoBehaviour
{
	GameObject energyTypeButton;
	private UILabel thisButtonLabel;
	private UISlicedSprite thisUIButton;

	private UISlicedSprite throttleAddForeground;
	private UISlicedSprite throttleAddBackground;
	private UISlicedSprite throttleRemForeground;
	private UISlicedSprite throttleRemBackground;

	/// <summary>
	/// Thumb position captured at press; reset to zero when a tap is cancelled.
	/// </summary>
	private Vector3 pressedEnergyButtonPosition = Vector3.zero;
	/// <summary>
	/// errorMargin is in world units of thumb movement; timeErrorMargin is in seconds.
	/// </summary>
	private float errorMargin = 0.04f;
	private float timeErrorMargin = 1.0f;

	private Color workBlue;
	private Color addWorkBlue;
	private Color remWorkBlue;
	private Color addHeatRed;
	private Color remHeatRed;
	
	private float pressBeginTime = 0.0f;
	private float sliderMoveDistance = 0.0f;

	private bool changeEnergy = false;

	void Start()
	{
		energyTypeButton = GameObject.Find("ThrottleAddRemoveThumb");

		thisUIButton = GetComponent<UISlicedSprite>();
		thisButtonLabel = GameObject.Find("HeatWorkToggleButtonLabel").GetComponent<UILabel>();

		throttleAddForeground = GameObject.Find("ThrottleAddForeground").GetComponent<UISlicedSprite>();
		throttleAddBackground = GameObject.Find("ThrottleAddBackground").GetComponent<UISlicedSprite>();
		throttleRemForeground = GameObject.Find("ThrottleRemoveForeground").GetComponent<UISlicedSprite>();
		throttleRemBackground = GameObject.Find("ThrottleRemoveBackground").GetComponent<UISlicedSprite>();

		// Channels are 0 to 255 values divided by 255; an alpha of 125/255 makes the throttle
		// sprites about half transparent.
		workBlue = new Color(142f/255f, 162f/255f, 1f, 1f);
		addWorkBlue = new Color(0f, 100f/255f, 1f, 125f/255f);
		remWorkBlue = new Color(0f, 200f/255f, 1f, 125f/255f);
		addHeatRed = new Color(1f, 0f, 0f, 125f/255f);
		remHeatRed = new Color(1f, 125f/255f, 0f, 125f/255f);

		// Starts with the heat colours, the same as the "Q" branch of UpdateButtonText.
		thisUIButton.color = thisButtonLabel.color = Color.red;
		throttleAddForeground.color = addHeatRed;
		throttleAddBackground.color = addHeatRed;
		throttleRemForeground.color = remHeatRed;
		throttleRemBackground.color = remHeatRed;

		ThermoEvents.EnergyChange += UpdateButtonText;
	}

	void OnDestroy()
	{
		ThermoEvents.EnergyChange -= UpdateButtonText;
	}

	private void Update()
	{
		if (changeEnergy)
		{
			// Keeps the largest distance seen, so a thumb that moves away and back still cancels
			// the tap.
			if (Vector3.Distance(pressedEnergyButtonPosition, energyTypeButton.transform.position) > sliderMoveDistance)
			{
				sliderMoveDistance = Vector3.Distance(pressedEnergyButtonPosition, energyTypeButton.transform.position);
			}
		
			// if we've been touching beyond the time error
			// or we've moved too much, quit.
			if (sliderMoveDistance > errorMargin || (Time.time - pressBeginTime) > timeErrorMargin)
			{
				changeEnergy = false;
				sliderMoveDistance = 0.0f;
				pressBeginTime = 0.0f;
				pressedEnergyButtonPosition = Vector3.zero;
			}
		}
	}

	private void OnPress(bool isDown)
	{
		// constraint is unknown, not giving energy options
		if (GameStatus.Instance.CurrentConstraint == Constraint.unknown)
		{
			return;
		}

		ThermoUIObjectVisibility colliderStatus = GameStatus.Instance.GetUIVisibility(ThermoUIObject.energyTypeButton);
		
		if (colliderStatus == ThermoUIObjectVisibility.invisible || 
		    colliderStatus == ThermoUIObjectVisibility.inactive)
		{
			return;
		}
		
		// Reported on both press and release while the button is usable.
		if (ThermoEvents.ThermoTouchEvent != null)
		{
			ThermoEvents.ThermoTouchEvent(ThermoUIObject.energyTypeButton);
		}
		
		if (isDown)
		{
			pressedEnergyButtonPosition = energyTypeButton.transform.position;
			// Both positions are the same here, so this resets the maximum drift to zero.
			sliderMoveDistance = Vector3.Distance(pressedEnergyButtonPosition, energyTypeButton.transform.position);
			pressBeginTime = Time.time;
			changeEnergy = true;
		}
		else if (changeEnergy)
		{
			// Compares the thumb's current position at release; a drift already over the margin
			// was cancelled earlier by Update.
			if (Vector3.Distance(pressedEnergyButtonPosition, energyTypeButton.transform.position) < errorMargin)
			{
				// These constraints don't allow switching energy type, so the attempt is reported
				// instead.
				if (GameStatus.Instance.CurrentConstraint == Constraint.volume ||
				    GameStatus.Instance.CurrentConstraint == Constraint.internalEntropy)
				{
					LevelManager.Instance.AttemptedToToggleEnergyWithLimitedConstraint();
				}
				else
				{
					if (ThermoEvents.EnergyChange != null)
					{
						// A "W" label means the current selection is work, so the request is for
						// heat, and the reverse for "Q".
						ThermoEvents.GameStatusEnergyChange((thisButtonLabel.text == "W") 
						                                    ? EnergySelection.heat 
						                                    : EnergySelection.work);
					}
				}
			}

			changeEnergy = false;
		}
	}

	private void UpdateButtonText()
	{
		// The label follows GameStatus's current energy, not the request, so it changes only when
		// an EnergyChange event arrives.
		thisButtonLabel.text = (GameStatus.Instance.CurrentEnergy == EnergySelection.heat) ? "Q" : "W";

		if (thisButtonLabel.text == "Q")
		{
			thisUIButton.color = thisButtonLabel.color = Color.red;
			
			throttleAddForeground.color = addHeatRed;
			throttleAddBackground.color = addHeatRed;
			throttleRemForeground.color = remHeatRed;
			throttleRemBackground.color = remHeatRed;
		}
		else if (thisButtonLabel.text == "W")
		{
			thisUIButton.color = thisButtonLabel.color = workBlue;
			
			throttleAddForeground.color = addWorkBlue;
			throttleAddBackground.color = addWorkBlue;
			throttleRemForeground.color = remWorkBlue;
			throttleRemBackground.color = remWorkBlue;
		}

	}

}
