/*
 * Holds the program's global notification channels as static delegate fields, each typed by a
 * delegate declared alongside it. Publishers check a field for null before invoking it, because
 * invoking a null delegate throws. Subscribers add and remove handlers with += and -=. Because the
 * fields are static they outlive scenes and components, so a subscriber that never removes its
 * handler keeps being called after it is destroyed.
 */
using UnityEngine;
using System;

public class ThermoEvents : MonoBehaviour
{
	
	
	public delegate void ThrottleInputChange();
	public delegate void ThrottleInputVectorUpdate(int direction, float energyAmount);
	
	public delegate void ToggleSurfaceLabelVisibility(bool showLabels);
	
	/// <summary>
	/// The GameStatus-prefixed delegates carry the new value, while their plain counterparts take
	/// no arguments.
	/// </summary>
	public delegate void GameStatusEnergyTypeClickEventHandler(EnergySelection energyType);
	public delegate void GameStatusConstraintClickEventHandler(Constraint newConstraint);

	public delegate void EnergyTypeClickEventHandler();
	public delegate void ConstraintClickEventHandler();
	public delegate void UpdateConstraintLineHandler(Constraint constraint, ThermoUIObjectVisibility visibility);
	
	// FOR SYNTHESIS
	public delegate void GameStatusPlayerBallMotionRefresh(bool ballIsMoving);   
	public delegate void PlayerBallMotionRefresh(bool ballIsMoving);
	
	// FOR SYNTHESIS
	//Event that lets us know if the slingshot has been used or is currently being used
	public delegate void SlingShotHit(float addEnergy);
	public delegate void SlingShotMoveFinishedHandler(bool successfulMove);
	public delegate void SlingShotActivationHandler(bool inUse);
	
	// FOR SYNTHESIS
	//Delegate for energy markers showing up in slingshot moves
	public delegate void EnergyMarkerVisibilityHandler(bool energyMarkersVisible);
	
	// FOR SYNTHESIS
	//these events are for changing information on the UI
	public delegate void UITypeChangeHandler(int useThrottle);
	public delegate void UIVisibilityHandler(ThermoUILabels uiLabelType, bool labelVisible);
	public delegate void UITextChangeHandler(ThermoUILabels uiLabelType, string labelText);
	
	
	//Events for updating running heat and work labels
	public delegate void GameStatusRunningHeatChangeHandler(float newRunningHeat);
	public delegate void GameStatusRunningWorkChangeHandler(float newRunningWork);
	public delegate void RunningHeatChangeHandler();
	public delegate void RunningWorkChangeHandler();
	
	//Events for updating the prompt messages
	public delegate void PromptUITextChangeHandler(string header, string mainText, string button1Text, string button2Text, string button3Text, string button4Text);
	public delegate void PromptUIVisibilityChangeHandler(bool promptVisible);
	public delegate void PromptUILocationHandler(PromptLocation newPromptLocation);
	public delegate void ArrowRepositionHandler(ThermoUIObject objectToPointTo, ArrowOrientation arrowOrientation);
	
	
	// FOR SYNTHESIS
	public delegate void UITouchNotification(ThermoUIObject touchedObject);
	
	public delegate void GoalAchievementNotification(int goalNumber);
	public delegate void ConstraintLineRenderNotification(bool renderingHasCompleted);
	
	public delegate void PanZoomNotification(bool setPan, bool isPanZoomEnabled);
	public delegate void ManualCameraNotification(bool usingCamera, Transform newTarget);
	
	/// <summary>
	/// These are plain public fields rather than event members, so any class can invoke them, and
	/// assigning with = replaces every handler already added.
	/// </summary>
	public static ThrottleInputChange ThrottleChange;
	public static ThrottleInputVectorUpdate ThrottleVectorChange;
	/// <summary>
	/// SurfaceLabelHelper adds ChangeLabelVisibility here; true shows the surface labels and false
	/// hides them.
	/// </summary>
	public static ToggleSurfaceLabelVisibility ChangeSurfaceLabelVisibility;
	public static GameStatusEnergyTypeClickEventHandler GameStatusEnergyChange;
	public static GameStatusConstraintClickEventHandler GameStatusConstraintClick;
	public static EnergyTypeClickEventHandler EnergyChange;
	public static ConstraintClickEventHandler ConstraintClick;
	public static UpdateConstraintLineHandler ConstraintLineVisibility;
	
	// FOR SYNTHESIS

	public static GameStatusPlayerBallMotionRefresh GameStatusPlayerBallMovementChanged;
	public static PlayerBallMotionRefresh PlayerBallMovementChanged;

	// FOR SYNTHESIS
	public static SlingShotHit AddSlingShotEnergy;
	public static SlingShotMoveFinishedHandler SlingShotMoveFinished;
	public static SlingShotActivationHandler SlingShotInUse;
	public static EnergyMarkerVisibilityHandler EnergyMarkerVisibilityChange;
	public static UITypeChangeHandler UITypeChange;
	public static UIVisibilityHandler LabelVisibilityChange;
	public static UITextChangeHandler LabelTextChange;
	public static GameStatusRunningHeatChangeHandler GameStatusRunningHeatChange;
	/// <summary>
	/// Typed with the heat handler. A method taking a float can be added here, but a delegate
	/// instance of GameStatusRunningWorkChangeHandler cannot, because distinct delegate types do
	/// not convert even when their signatures match.
	/// </summary>
	public static GameStatusRunningHeatChangeHandler GameStatusRunningWorkChange;
	public static RunningHeatChangeHandler RunningHeatChange;
	/// <summary>
	/// Likewise typed with the parameterless heat handler.
	/// </summary>
	public static RunningHeatChangeHandler RunningWorkChange;

	public static PromptUITextChangeHandler PromptUITextChange;
	public static PromptUIVisibilityChangeHandler PromptUIVisibilityChange;
	public static PromptUILocationHandler ChangePromptLocation;
	public static ArrowRepositionHandler RepositionArrow;

	/// <summary>
	/// Raised with the touched UI object by SelectionButton clicks and by the throttle slider.
	/// InfoNodeScript.TouchReceived subscribes while a prompt is shown, and every current
	/// subscriber receives each touch.
	/// </summary>
	public static UITouchNotification ThermoTouchEvent;
	public static GoalAchievementNotification GoalWasAchieved;
	public static ConstraintLineRenderNotification ConstraintRenderUpdate;
	public static PanZoomNotification SetPanZoom;
	public static ManualCameraNotification CameraControlUpdate;
	
}
