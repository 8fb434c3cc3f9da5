using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ConsoleApplication1;

public class GameStatus : Singleton<GameStatus> {
	
	/// <summary>
	/// Returns true while the player's ball is in motion
	/// </summary>
	public bool playerBallIsMoving { get; private set; }
	
	GameObject goalPrefab;
	GameObject[] goalObjects;
	GameObject playerBall;
	Vector3 graphOrigin;
	GameObject miniMapBall;
	Camera miniMapCamera; //reference to the minimap camera
	
	//pre-stash all the UI components upon Start()
	
	#region temp
	[SerializeField]
	UIButton temperatureSelectButton;
	UILabel temperatureSelectButtonLabel;
	
	[SerializeField]
	UIButton volumeSelectButton;
	UILabel volumeSelectButtonLabel;
	
	[SerializeField]
	UIButton pressureSelectButton;
	UILabel pressureSelectButtonLabel;
	
	[SerializeField]
	UIButton internalEnergySelectButton;
	UILabel internalEnergySelectButtonLabel;
	
	[SerializeField]
	UIButton internalEntropySelectButton;
	UILabel internalEntropySelectButtonLabel;
	
	UISlider addSliderScript;
	
	UISlider remSliderScript;
	
	[SerializeField]
	UIButton slingShotButton;
	UILabel slingShotButtonLabel;
	
	UILabel addHeatLabel;
	UILabel remHeatLabel;
	UILabel addWorkLabel;
	UILabel remWorkLabel;
	UILabel currentEnergyLabel;
	
	UISlicedSprite addHeatSprite;
	UISlicedSprite remHeatSprite;
	UISlicedSprite addWorkSprite;
	UISlicedSprite remWorkSprite;
	
	UILabel energyLevelLabel;
	
	[SerializeField]
	UIButton energyTypeSelectButton;
	UILabel energyTypeSelectButtonLabel;
	
	[SerializeField]
	UIButton selectionButton1;
	
	[SerializeField]
	UIButton selectionButton2;
	
	[SerializeField]
	UIButton selectionButton3; 
	
	[SerializeField]
	UIButton selectionButton4;
	
	#endregion
	
	
	
	/// <summary>
	/// Values stored
	/// </summary>
	EnergySelection currentEnergy;
	Constraint currentConstraint;
    float lastEnergyAmount;
    float runningHeat;
    float runningWork;
	
	/// <summary>
	/// A collection of current UI allowances for most elements in the UI
	/// </summary>
	ThermoUIObjectVisibility[] currentAllowTouchState = new ThermoUIObjectVisibility[]{ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected,
			ThermoUIObjectVisibility.selected};
	
	/// <summary>
	/// A collection of past UI allowances to invoke as a call back
	/// </summary>
	/// <value>
	/// The past state of all UI allowances in a stack structure
	/// </value>
    Stack<ThermoUIObjectVisibility[]> pastAllowTouchState = new Stack<ThermoUIObjectVisibility[]>();
	
	/// <summary>
	/// Start resolves every widget by its scene name with GameObject.Find. A renamed or missing
	/// object gives a NullReferenceException here.
	/// </summary>
	void Start(){
		//subscribe to mundane events - the UI elements we don't care to track as a state in eternity so much. This is a way of hard keeping certain things correct at all times
		ThermoEvents.GameStatusEnergyChange += EnergyTypeChange;
		ThermoEvents.GameStatusConstraintClick += ConstraintTypeChange;
		ThermoEvents.GameStatusPlayerBallMovementChanged += BallStateChange;
		ThermoEvents.ThrottleVectorChange += SystemEnergyChange;
        ThermoEvents.GameStatusRunningHeatChange += RunningHeatChange;
        ThermoEvents.GameStatusRunningWorkChange += RunningWorkChange;
		//load the goal prefab each time
		goalPrefab = (GameObject)Resources.Load("Prefabs/EndPoint", typeof(GameObject));
		playerBall = GameObject.Find("PlayerBall");
		graphOrigin = GameObject.Find("ThermoSurface").transform.position;
		miniMapBall = GameObject.Find("PlayerBallMiniMap");
		miniMapCamera = GameObject.Find("MiniCamera").camera;
		
		
		#region temp
		temperatureSelectButton = GameObject.Find("TemperatureConstraintButton").GetComponent<UIButton>();		
        temperatureSelectButtonLabel = temperatureSelectButton.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		
		volumeSelectButton = GameObject.Find("VolumeConstraintButton").GetComponent<UIButton>();
		volumeSelectButtonLabel = volumeSelectButton.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		
		pressureSelectButton = GameObject.Find("PressureConstraintButton").GetComponent<UIButton>();
		pressureSelectButtonLabel = pressureSelectButton.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		
		internalEnergySelectButton = GameObject.Find("InternalEnergyConstraintButton").GetComponent<UIButton>();
		internalEnergySelectButtonLabel = internalEnergySelectButton.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		
		internalEntropySelectButton = GameObject.Find("EntropyConstraintButton").GetComponent<UIButton>();
		internalEntropySelectButtonLabel = internalEntropySelectButton.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		
		energyLevelLabel = GameObject.Find("ThrottleCurrentEnergyLabel").GetComponent<UILabel>();
		energyTypeSelectButton = GameObject.Find("ThrottleAddRemoveThumb").GetComponent<UIButton>(); 
		energyTypeSelectButtonLabel = GameObject.Find("HeatWorkToggleButtonLabel").GetComponent<UILabel>();

		selectionButton1 = GameObject.Find("SelectionButton1").GetComponent<UIButton>();
		selectionButton2 = GameObject.Find("SelectionButton2").GetComponent<UIButton>();
		selectionButton3 = GameObject.Find("SelectionButton3").GetComponent<UIButton>();
		selectionButton4 = GameObject.Find("SelectionButton4").GetComponent<UIButton>();
		
		addSliderScript = GameObject.Find("ThrottleAddSlider").GetComponent<UISlider>();
		remSliderScript = GameObject.Find("ThrottleRemoveSlider").GetComponent<UISlider>();
		
		slingShotButton = GameObject.Find("SlingShotSelectorPosition").GetComponent<UIButton>();
		slingShotButtonLabel = slingShotButton.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		
		addHeatLabel = GameObject.Find("HeatZoneLabelAdd").GetComponent<UILabel>();
		remHeatLabel = GameObject.Find("HeatZoneLabelRem").GetComponent<UILabel>();
		addWorkLabel = GameObject.Find("WorkZoneLabelAdd").GetComponent<UILabel>();
		remWorkLabel = GameObject.Find("WorkZoneLabelRem").GetComponent<UILabel>();
		currentEnergyLabel = GameObject.Find("SlingShotCurrentEnergyLabel").GetComponent<UILabel>();
		
		addHeatSprite = GameObject.Find("SlingShotSelectorAddHeatQuarter").GetComponent<UISlicedSprite>();
		remHeatSprite = GameObject.Find("SlingShotSelectorRemHeatQuarter").GetComponent<UISlicedSprite>();
		addWorkSprite = GameObject.Find("SlingShotSelectorAddWorkQuarter").GetComponent<UISlicedSprite>();
		remWorkSprite = GameObject.Find("SlingShotSelectorRemWorkQuarter").GetComponent<UISlicedSprite>();
		#endregion
		currentEnergy = EnergySelection.heat;
		currentConstraint = Constraint.temperature;
		// Both controls start unselected rather than selected so neither counts as the chosen
		// overlay on load. The widgets themselves are not redrawn here; that only happens when
		// SetUIVisibility sees a different value.
		currentAllowTouchState[(int)ThermoUIObject.throttleControl] = ThermoUIObjectVisibility.unselected;
		currentAllowTouchState[(int)ThermoUIObject.slingShotControl] = ThermoUIObjectVisibility.unselected;
		lastEnergyAmount = 0;
        runningHeat = 0f;
        runningWork = 0f;
	}
	
	void OnDestroy(){
		//unsubscribe from the mundane events, mostly to not break other stuff
		ThermoEvents.GameStatusEnergyChange -= EnergyTypeChange;
		ThermoEvents.GameStatusConstraintClick -= ConstraintTypeChange;
		ThermoEvents.GameStatusPlayerBallMovementChanged -= BallStateChange;
		ThermoEvents.ThrottleVectorChange -= SystemEnergyChange;
        ThermoEvents.GameStatusRunningHeatChange -= RunningHeatChange;
        ThermoEvents.GameStatusRunningWorkChange -= RunningWorkChange;
	}
	
	/// <summary>
	/// Gets a reference to the currently active Goal
	/// </summary>
	/// <value>
	/// The goal(s).
	/// </value>
	public GameObject[] Goals {
		get {
			return goalObjects;
		}
	}
	
	
	/// <summary>
	/// Initializes the goals at the beginning of the level, where the number allowed is passed in from the TDGame Load functions
	/// </summary>
	/// <param name='numberGoals'>
	/// Number goals.
	/// </param>
	public void InitGoals(int numberGoals) {
		// Old goals are destroyed before the array is replaced, so no earlier goal objects stay in
		// the scene unreferenced.
		if (goalObjects != null) {
			//destroy all current objects. loop from the back incase it matters including finished loops elsewhere
			for (int i=goalObjects.Length-1; i >= 0; i--) {
				GameObject.Destroy(goalObjects[i]);	
			}
		}
		// numberGoals of 0 leaves an empty array. A negative value throws OverflowException from
		// the array allocation.
		goalObjects = new GameObject[numberGoals];
		//create the goal objects according to the number passed in, and initialize at the origin always
		for (int i=0; i < goalObjects.Length; i++) {
			goalObjects[i] = (GameObject)Instantiate(goalPrefab);
			goalObjects[i].name = "Thermo Goal " + i;
			//initialize the goalNumber of the EndPointState script
			goalObjects[i].GetComponent<EndPointState>().SetGoalNumber(i);
			//these are default spots that look nice. 
			goalObjects[i].GetComponent<EndPointState>().SetGoalPosition(.10f,.01f);
		}
	}
	
	#region set positions
	/// <summary>
	/// Sets the goal position both visually and in the ThermoDynamicGame's memory with the EndPointState script
	/// </summary>
	/// <param name='indexInGoalsArray'>
	/// Index in goals array.
	/// </param>
	/// <param name='tempVolVector'>
	/// Temp vol vector.
	/// </param>
	public bool SetGoalPosition(int indexInGoalsArray, Vector2 tempVolVector){
		// The index is not range-checked, so an index at or past Goals.Length throws
		// IndexOutOfRangeException, as does calling this before InitGoals.
		if(PositionInThermoSpace(Goals[indexInGoalsArray],tempVolVector)){
			//set the position on the endpoint itself
			Goals[indexInGoalsArray].GetComponent<EndPointState>().SetGoalPosition(tempVolVector.x,tempVolVector.y);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the goal position of the position in the goals array
	/// </summary>
	/// <returns>
	/// The goal position.
	/// </returns>
	/// <param name='indexInGoalsArray'>
	/// Index in goals array.
	/// </param>
	public ThermoPoint GetGoalPosition(int indexInGoalsArray) {
		return Goals[indexInGoalsArray].GetComponent<EndPointState>().GetGoalPosition();
	}
	
	/// <summary>
	/// Sets the goal visibility for all goals in the scene.
	/// </summary>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	public void SetAllGoalVisibility(ThermoUIObjectVisibility visibility){
		for (int i=0; i < goalObjects.Length; i++) {
			SetGoalVisibility(i, visibility);
		}
	}
	
	/// <summary>
	/// Sets a specific goals visibility
	/// </summary>
	/// <param name='indexInGoalsArray'>
	/// Index in goals array.
	/// </param>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	public void SetGoalVisibility(int indexInGoalsArray, ThermoUIObjectVisibility visibility){
		//visibility is not invisible
		goalObjects[indexInGoalsArray].GetComponent<MeshRenderer>().enabled = (visibility != ThermoUIObjectVisibility.invisible);
		//visibility is not inactive
		goalObjects[indexInGoalsArray].collider.enabled = (visibility != ThermoUIObjectVisibility.inactive);
		
		// Invisible neither starts nor stops the animation, so an animating goal keeps its
		// animation state while hidden.
		if(visibility == ThermoUIObjectVisibility.selected){
			goalObjects[indexInGoalsArray].GetComponent<EndPointState>().InitAnimation();
		} else if(visibility != ThermoUIObjectVisibility.invisible){
			goalObjects[indexInGoalsArray].GetComponent<EndPointState>().StopAnimation();
		}
	}
	
	/// <summary>
	/// Sets the position of the ball. Before allowing the position set, send an event to update the velocity of the ball if it is bumped and moving while exiting an Encounter.
	/// </summary>
	/// <returns>
	/// The ball position.
	/// </returns>
	/// <param name='tempVolVector'>
	/// Temp vol vector.
	/// </param>
	public bool SetBallPosition(Vector2 tempVolVector){
		// This moves the ball and then reports it as stopped, which sets playerBallIsMoving false
		// through BallStateChange.
		if(PositionInThermoSpace(Ball,tempVolVector)){
			if (ThermoEvents.GameStatusPlayerBallMovementChanged != null) {
				ThermoEvents.GameStatusPlayerBallMovementChanged(false);
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the position of the ball in thermo space
	/// </summary>
	/// <returns>
	/// The ball position.
	/// </returns>
	public ThermoPoint GetBallPosition(){
		return ThermoMath.RealPointToThermoPoint(playerBall.transform.position, graphOrigin);
	}
	#endregion
	
	/// <summary>
	/// Sets the minimap visibility.
	/// </summary>
	/// <param name='miniMapIsVisible'>
	/// Mini map is visible.
	/// </param>
	public void SetMiniMapVisibility(bool miniMapIsVisible){
		miniMapCamera.enabled = miniMapIsVisible; //i know this can be handled in the script, but there might be something else that needs to be handled in the future
	}
	
	public void SetMiniMapBallVisibility(bool miniMapBallIsVisible){
		miniMapBall.SetActive(miniMapBallIsVisible);
	}
	
	#region line and label visibility
	/// <summary>
	/// Sets the constraint line visibility.
	/// </summary>
	/// <param name='lineConstraint'>
	/// Line constraint.
	/// </param>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	public void SetConstraintLineVisibility(Constraint lineConstraint, ThermoUIObjectVisibility visibility){
		//invalid because u dnt want it here
		if(lineConstraint == Constraint.unknown || lineConstraint == Constraint.internalEnthalpy){
			return;
		}
		ThermoEvents.ConstraintLineVisibility(lineConstraint, visibility);//likely an odd signature to be here, but in most cases the line and label will be the same, but once again can be added
	}
	
	/// <summary>
	/// Sets multiple constraints line and label visibilities at once.
	/// </summary>
	/// <param name="visibility">
	/// A <see cref="ThermoUIObjectVisibility[]"/>
	/// </param>
	public void SetAllConstraintVisibility(ThermoUIObjectVisibility[] visibility){
		for(int i = 0; i < visibility.Length; i++){
			// The array index is cast straight to Constraint, so position i must hold the
			// visibility for the constraint whose int value is i. The array must also be no longer
			// than the enum; index 0 is sent on as Constraint 0.
			SetConstraintVisibility((Constraint)i, visibility[i]);
		}
	}
	
	/// <summary>
	/// Sets the constraint line and label visibility.
	/// </summary>
	/// <param name='constraint'>
	/// Constraint.
	/// </param>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	public void SetConstraintVisibility(Constraint constraint, ThermoUIObjectVisibility visibility){
		SetConstraintLineVisibility(constraint, visibility);//would only fail if it shouldn't get a line visibility
		SetUIVisibility(ConstraintToThermoUIObject(constraint), visibility);//this maps a given constraint state depending on the constraint
	}
	
	public ThermoUIObjectVisibility GetConstraintVisibility(Constraint constraint){
		return GetUIVisibility(ConstraintToThermoUIObject(constraint));
	}
	
	/// <summary>
	/// Converts a constraint to thermo user interface object.
	/// </summary>
	/// <returns>
	/// The to thermo user interface object.
	/// </returns>
	/// <param name='constraint'>
	/// Constraint.
	/// </param>
	private ThermoUIObject ConstraintToThermoUIObject(Constraint constraint){
		//we'll see if they don't crawl too far out the int values of Constraint and ThermoUIObjects enums. 
		return (ThermoUIObject) ((int) constraint + (int) ThermoUIObject.temperatureButton);
	}
	
	/// <summary>
	/// Sets the energy marker visibility.
	/// </summary>
	/// <param name='energyMarkersVisible'>
	/// Energy markers visible.
	/// </param>
	public void SetEnergyMarkerVisibility(bool energyMarkersVisible){
		if (ThermoEvents.EnergyMarkerVisibilityChange != null) {
			ThermoEvents.EnergyMarkerVisibilityChange(energyMarkersVisible);
		}
	}
	
	/// <summary>
	/// Sets the surface label visibility. labels various axes on the surface
	/// </summary>
	/// <param name='surfaceLabelVisible'>
	/// If set to <c>true</c> surface label visible.
	/// </param>
	public void SetSurfaceLabelVisibility(bool surfaceLabelVisible){
		if (ThermoEvents.ChangeSurfaceLabelVisibility != null) {
			ThermoEvents.ChangeSurfaceLabelVisibility(surfaceLabelVisible);
		}
	}
	
	/// <summary>
	/// Uses the slingshot view
	/// </summary>
	public void UseSlingShotView(){
		//throttle is not going to be needed soon, so kick it out if it isn't invisible
		ThermoUIObjectVisibility throttleVisibility = GetUIVisibility(ThermoUIObject.throttleControl);
		// The throttle is hidden only when it is currently usable; an inactive or invisible
		// throttle is left as it is.
		if(throttleVisibility == ThermoUIObjectVisibility.selected || throttleVisibility == ThermoUIObjectVisibility.unselected){
			SetUIVisibility(ThermoUIObject.throttleControl, ThermoUIObjectVisibility.invisible);
		}
		SetUIVisibility(ThermoUIObject.slingShotControl, ThermoUIObjectVisibility.selected);
	}
	
	/// <summary>
	/// Uses the throttle view
	/// </summary>
	public void UseThrottleView(){
		//slingshot is not going to be needed soon, so kick it out if it isn't invisible
		ThermoUIObjectVisibility slingShotVisibility = GetUIVisibility(ThermoUIObject.slingShotControl);
		if(slingShotVisibility == ThermoUIObjectVisibility.selected || slingShotVisibility == ThermoUIObjectVisibility.unselected){
			SetUIVisibility(ThermoUIObject.slingShotControl, ThermoUIObjectVisibility.invisible);
		}
		SetUIVisibility(ThermoUIObject.throttleControl, ThermoUIObjectVisibility.selected);
	}
	#endregion
	
	
	#region ThermoUIObject, ThermoUILabel manipulations
	/// <summary>
	/// Sets the position label visibility.
	/// </summary>
	/// <param name='positionLabelVisible'>
	/// Position label visible.
	/// </param>
	public void SetPositionLabelVisibility(bool positionLabelVisible){
		if (ThermoEvents.LabelVisibilityChange != null) {
			ThermoEvents.LabelVisibilityChange(ThermoUILabels.positionLabel,positionLabelVisible);
		}
	}
	
	/// <summary>
	/// Sets the position label text.
	/// </summary>
	/// <param name='positionLabelText'>
	/// Position label text.
	/// </param>
	public void SetPositionLabelText(string positionLabelText){
		if (ThermoEvents.LabelTextChange != null) {
			ThermoEvents.LabelTextChange(ThermoUILabels.positionLabel,positionLabelText);
		}
	}
	
	public void SetLevelHeaderText(string levelLabelText){
		if (ThermoEvents.LabelTextChange != null) {
			ThermoEvents.LabelTextChange(ThermoUILabels.levelHeaderLabel,levelLabelText);
		}
	}
	
	public void SetLevelLabelText(string levelLabelText){
		if (ThermoEvents.LabelTextChange != null) {
			ThermoEvents.LabelTextChange(ThermoUILabels.levelLabel,levelLabelText);
		}
	}
	
	public void SetLevelLabelVisibility(bool levelLabelVisible){
		if (ThermoEvents.LabelVisibilityChange != null) {
			ThermoEvents.LabelVisibilityChange(ThermoUILabels.levelLabel,levelLabelVisible);
		}
	}
	
	public void SetEnergyTotalsLabelVisibility(bool energyTotalsLabelVisible){
		if (ThermoEvents.LabelVisibilityChange != null) {
			ThermoEvents.LabelVisibilityChange(ThermoUILabels.energyTotalsLabel, energyTotalsLabelVisible);
		}
	}
	
	public void SetEnergyTotalsLabelText(string energyTotalsLabelText){
		if (ThermoEvents.LabelTextChange != null) {
			ThermoEvents.LabelTextChange(ThermoUILabels.energyTotalsLabel, energyTotalsLabelText);
		}
		
	}
	/// <summary>
	/// Gets the UI visibility.
	/// </summary>
	/// <returns>
	/// The UI visibility.
	/// </returns>
	/// <param name='objectWasTouched'>
	/// Object was touched.
	/// </param>
	public ThermoUIObjectVisibility GetUIVisibility(ThermoUIObject objectWasTouched) {
		// Reading NO_OBJECT throws, while SetUIVisibility silently ignores it.
		if (objectWasTouched == ThermoUIObject.NO_OBJECT) {
			throw new UnityException("Attempted to get visibility of ThermoUIObject.No_Object");
		}
		return currentAllowTouchState[(int)objectWasTouched];
	}
	#endregion
	
	
	/// <summary>
	/// Sets the User Interface Visibility
	/// </summary>
	/// <param name='objectAllowanceToSet'>
	/// Object allowance to set.
	/// </param>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	public void SetUIVisibility(ThermoUIObject objectAllowanceToSet, ThermoUIObjectVisibility visibility) {
		if (objectAllowanceToSet == ThermoUIObject.NO_OBJECT) {
			return;
		}
		// The equality check makes repeated calls with the same value a no-op, so
		// MassAssignAllowance and RestoreTouchState only touch widgets whose state actually
		// changes. It also stops the nested SetUIVisibility call from SetThrottleVisibility from
		// looping.
		if (currentAllowTouchState[(int)objectAllowanceToSet] != visibility) {
			//update the state
			currentAllowTouchState[(int)objectAllowanceToSet] = visibility;
			//update the UI
			switch(objectAllowanceToSet){
				//ENERGY TYPE BUTTON
				case ThermoUIObject.energyTypeButton:
					//if the button goes away so do the label and the header label
					SetLabelVisibility(energyLevelLabel, visibility);
					SetButtonVisibility(energyTypeSelectButton, visibility);
					SetLabelVisibility(energyTypeSelectButtonLabel, visibility);
					break;
				//INTERNAL ENERGY BUTTON
				case ThermoUIObject.internalEnergyButton:
					SetButtonVisibility(internalEnergySelectButton, visibility);
					SetLabelVisibility(internalEnergySelectButtonLabel, visibility);
					break;
				//INTERNAL ENTROPY BUTTON
				case ThermoUIObject.internalEntropyButton:
					SetButtonVisibility(internalEntropySelectButton, visibility);
					SetLabelVisibility(internalEntropySelectButtonLabel, visibility);
					break;
				//PRESSURE BUTTON
				case ThermoUIObject.pressureButton:
					SetButtonVisibility(pressureSelectButton, visibility);
					SetLabelVisibility(pressureSelectButtonLabel, visibility);
					break;
				//VOLUME BUTTON
				case ThermoUIObject.volumeButton:
					SetButtonVisibility(volumeSelectButton, visibility);
					SetLabelVisibility(volumeSelectButtonLabel, visibility);
					break;
				//TEMPERATURE BUTTON
				case ThermoUIObject.temperatureButton:
					SetButtonVisibility(temperatureSelectButton, visibility);
					SetLabelVisibility(temperatureSelectButtonLabel, visibility);
					break;
				//SCREEN - doesnt respond here
				case ThermoUIObject.screen:
					break;
				//SELECTION BUTTON 1
				case ThermoUIObject.thermoSelectionButton1:
					SetButtonVisibility(selectionButton1, visibility);
					break;
				//SELECTION BUTTON 2
				case ThermoUIObject.thermoSelectionButton2:
					SetButtonVisibility(selectionButton2, visibility);
					break;
				//SELECTION BUTTON 3
				case ThermoUIObject.thermoSelectionButton3:
					SetButtonVisibility(selectionButton3, visibility);
					break;
				//SELECTION BUTTON 4
				case ThermoUIObject.thermoSelectionButton4:
					SetButtonVisibility(selectionButton4, visibility);
					break;
				//THROTTLE CONTROL
				case ThermoUIObject.throttleControl:
					SetThrottleVisibility(visibility);
					break;
				//SLINGSHOT CONTROL
				case ThermoUIObject.slingShotControl:
					SetSlingShotVisibility(visibility);
					break;
			}
			//finally see if the other special objects should be changed as well
			ThermoUIObjectVisibility throttleVisibility = currentAllowTouchState[(int)ThermoUIObject.throttleControl];
			ThermoUIObjectVisibility slingShotVisibility = currentAllowTouchState[(int)ThermoUIObject.slingShotControl];
			bool throttleIsActive = (throttleVisibility == ThermoUIObjectVisibility.selected || throttleVisibility == ThermoUIObjectVisibility.unselected);
			bool slingShotIsActive = (slingShotVisibility == ThermoUIObjectVisibility.selected || slingShotVisibility == ThermoUIObjectVisibility.unselected);
			// UITypeChange fires only when the throttle or slingshot entry itself changed. When
			// both end up inactive or invisible, observers get none and the method returns before
			// the per-control notices below.
			if(objectAllowanceToSet == ThermoUIObject.throttleControl || objectAllowanceToSet == ThermoUIObject.slingShotControl){
				if( !throttleIsActive && !slingShotIsActive){
					//there are no active controls, so inform the observer there is no overlay
					if(ThermoEvents.UITypeChange!= null){
						ThermoEvents.UITypeChange((int)EnergyControllerType.none);	
					}
					//no point in doing more stuff if neither is active, so filter them off here
					return;
				}
			}
			if(objectAllowanceToSet == ThermoUIObject.throttleControl){
				if(throttleIsActive){
					//the throttle UI has been made active, so inform the observer
					if(ThermoEvents.UITypeChange!= null){
						ThermoEvents.UITypeChange((int)EnergyControllerType.throttle);	
					}
				}
			} else if( objectAllowanceToSet == ThermoUIObject.slingShotControl){
				if(slingShotIsActive){
					//the sling shot ui has been made active, so inform the observer
					if(ThermoEvents.UITypeChange!= null){
						ThermoEvents.UITypeChange((int)EnergyControllerType.slingshot);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Saves the current touch state for UI Access cycling
	/// </summary>
	public void SaveTouchState() {
		//make a copy of the CURRENT touch state
		pastAllowTouchState.Push((ThermoUIObjectVisibility[])currentAllowTouchState.Clone());
	}
	
	/// <summary>
	/// Restores the previously held touchState for UI manipulation while cycling
	/// </summary>
	public void RestoreTouchState(){
		// Pop throws InvalidOperationException when nothing was saved, so every RestoreTouchState
		// needs an earlier SaveTouchState.
		ThermoUIObjectVisibility[] temporaryOldRestore = pastAllowTouchState.Pop();
		//just put them directly into place now because we have a method that can take this argument
		for(int i=0; i < currentAllowTouchState.Length; i++) {
			SetUIVisibility((ThermoUIObject)i, temporaryOldRestore[i]);
		}
	}
	
	/// <summary>
	/// Makes all controllable UI to be selected
	/// </summary>
	public void MakeAllUISelected() {
		MassAssignAllowance(ThermoUIObjectVisibility.selected);
	}
	
	/// <summary>
	/// Makes all controllable UI to be Unselected
	/// </summary>
	public void MakeAllUIUnselected() {
		MassAssignAllowance(ThermoUIObjectVisibility.unselected);
	}
	
	/// <summary>
	/// Makes all controllable UI Inactive
	/// </summary>
	public void MakeAllUIInactive() {
		MassAssignAllowance(ThermoUIObjectVisibility.inactive);
	}
	
	/// <summary>
	/// Makes all controllable Ui Invisible
	/// </summary>
	public void MakeAllUIInvisible() {
		MassAssignAllowance(ThermoUIObjectVisibility.invisible);
	}
	
	/// <summary>
	/// Mass assigns various controllable Visibilities
	/// </summary>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	private void MassAssignAllowance(ThermoUIObjectVisibility visibility) {
		for (int i= 0; i < currentAllowTouchState.Length; i++) {
			//we can just call this method that way since we dont care if its been assigned already
			SetUIVisibility((ThermoUIObject)i, visibility);
		}
	}
	
	#region zoom and pan visibility
	/// <summary>
	/// Allows the zoom.
	/// </summary>
	/// <param name='isZoomAllowed'>
	/// Is zoom allowed.
	/// </param>
	public void AllowZoom(bool isZoomAllowed){
		if (ThermoEvents.SetPanZoom != null) {
			ThermoEvents.SetPanZoom(false,isZoomAllowed);
		}
	}
	
	/// <summary>
	/// Allows the pan.
	/// </summary>
	/// <param name='isPanAllowed'>
	/// Is pan allowed.
	/// </param>
	public void AllowPan(bool isPanAllowed){
		if (ThermoEvents.SetPanZoom != null) {
			ThermoEvents.SetPanZoom(true,isPanAllowed);
		}
	}
	
	/// <summary>
	/// Whether or not the camera can be automatically controlled
	/// </summary>
	/// <param name='nowManuallyControllingCamera'>
	/// Now manually controlling camera.
	/// </param>
	public void SetManualCameraControl(bool nowManuallyControllingCamera, Transform newTransform) {
		if (ThermoEvents.CameraControlUpdate != null) {
			ThermoEvents.CameraControlUpdate(nowManuallyControllingCamera, newTransform);
		}
	}
	#endregion
	
	/// <summary>
	/// Energies the type change. fired in response to the ledge button flick 
	/// </summary>
	/// <param name='newEnergySelection'>
	/// New energy.
	/// </param>
	void EnergyTypeChange(EnergySelection newEnergySelection){
		currentEnergy = newEnergySelection; //change in use and in status
		if (ThermoEvents.EnergyChange != null) {
			ThermoEvents.EnergyChange();
		}
	}
	
	void ConstraintTypeChange(Constraint newConstraint) {
		//if the ball is moving, don't allow this change
		if (playerBallIsMoving) {
			return;
		}
		
		//first set the visibility of the former only if it is legitimate to do so
		if (CurrentConstraint != Constraint.unknown) {
			Singleton<GameStatus>.Instance.SetConstraintVisibility(CurrentConstraint, (Singleton<LevelManager>.Instance).CheckMove(CurrentConstraint) ? ThermoUIObjectVisibility.unselected : ThermoUIObjectVisibility.inactive);
		}
		//then change the state
		currentConstraint = newConstraint;	
		// Volume forces heat and internalEntropy forces work, so the energy type is switched once
		// the constraint has changed, and listeners to the energy change see the new constraint.
		if (newConstraint == Constraint.volume && currentEnergy == EnergySelection.work) {
			//change energy type to heat
			EnergyTypeChange(EnergySelection.heat);
		} else if (newConstraint == Constraint.internalEntropy && currentEnergy == EnergySelection.heat) {
			EnergyTypeChange(EnergySelection.work);
		}
		// Unknown is stored as the current constraint but no button is highlighted for it.
		if (newConstraint != Constraint.unknown) {
			Singleton<GameStatus>.Instance.SetConstraintVisibility(newConstraint, ThermoUIObjectVisibility.selected);
		}
		//notify of that change
		if (ThermoEvents.ConstraintClick != null) {
			ThermoEvents.ConstraintClick();	
		}
	}
	
	void BallStateChange(bool moving) {
		playerBallIsMoving = moving;
		if (ThermoEvents.PlayerBallMovementChanged != null) {
			ThermoEvents.PlayerBallMovementChanged(playerBallIsMoving);
		}
	}
	
	/// <summary>
	/// Records the last system energy change, fired as the throttle vector changes
	/// </summary>
	/// <param name='direction'>
	/// Direction.
	/// </param>
	/// <param name='newEnergyAmount'>
	/// New energy amount.
	/// </param>
	void SystemEnergyChange(int direction, float newEnergyAmount) {
		// The direction sign is folded into the amount. For example, direction -1 with amount 2.5
		// stores -2.5.
		lastEnergyAmount = direction * newEnergyAmount;
	}
	
	void RunningHeatChange(float newRunningHeat) {
		runningHeat = newRunningHeat;
		// Unlike the other relays, this calls the event without a null check, so it throws
		// NullReferenceException when nothing is subscribed. RunningWorkChange does the same.
		ThermoEvents.RunningHeatChange();
	}
	
	void RunningWorkChange(float newRunningWork) {
		runningWork = newRunningWork;
		ThermoEvents.RunningWorkChange();
	}
	
	/// <summary>
	/// Gets the player ball to do manipulate position, velocity, and other aspects of gameplay
	/// </summary>
	public GameObject Ball {
		get {
			return playerBall;
		}
	}
	
	/// <summary>
	/// A marker for the player's selection of EnergyType. 
	/// </summary>
	public EnergySelection CurrentEnergy {
		get {
			return currentEnergy;
		}
	}
	
	public Constraint CurrentConstraint {
		get {
			return currentConstraint;
		}
	}
	
	public float TotalHeat {
		get {
			return runningHeat;
		}
	}
	
    public float TotalWork {
        get {
            return runningWork;
        }
    }
	
	public float LastEnergyChange{
		get {
			return lastEnergyAmount;
		}
	}
	
	/// <summary>
	/// Positions the object in thermo space.
	/// </summary>
	/// <returns>
	/// The in thermo space.
	/// </returns>
	/// <param name='objectToPosition'>
	/// Object to position.
	/// </param>
	/// <param name='tvVector'>
	/// Thermo Vector
	/// </param>
	private bool PositionInThermoSpace(GameObject objectToPosition, Vector2 tvVector){
		// The result of domainCheck is ignored and this always returns true. Callers' false
		// branches are never taken by this code.
		KnownPoint_JP.domainCheck(tvVector.x, tvVector.y);
		objectToPosition.transform.position = ThermoMath.ThermoPointToRealPoint(tvVector, graphOrigin);
		return true;
	}
	
	/// <summary>
	/// Sets the visibility of a button so that its states can all be set together
	/// </summary>
	/// <param name='selectedButton'>
	/// Selected button.
	/// </param>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	private void SetButtonVisibility(UIButton selectedButton, ThermoUIObjectVisibility visibility) {
		// Only selected and unselected leave the button enabled. Inactive disables it but keeps it
		// shown, and invisible deactivates its GameObject.
		bool buttonEnabled = (visibility == ThermoUIObjectVisibility.unselected || visibility == ThermoUIObjectVisibility.selected);
		//there is another way to check for invisible objects that would apply here, which is to see if the widget Alpha is less than 0.05.
		selectedButton.isEnabled = buttonEnabled;
		//invisible case is handled automatically
		selectedButton.gameObject.SetActive( (visibility != ThermoUIObjectVisibility.invisible));
		Color desiredColor;
		//change its colors depending on if its active
		if (buttonEnabled) {
			//the current state when active is the button's defaultColor
			desiredColor = selectedButton.defaultColor;	
		} else {
			//the current state when inactive is the button's disabledColor
			desiredColor = selectedButton.disabledColor;
		}
		// Alpha is written back into the button's stored default or disabled color, so the fade
		// persists into later NGUI color updates. Invisible keeps the color's existing alpha.
		if (visibility == ThermoUIObjectVisibility.inactive) {
			desiredColor.a = 0.2f;
		} else if (visibility == ThermoUIObjectVisibility.unselected) {
			desiredColor.a = 0.5f;
		} else if (visibility == ThermoUIObjectVisibility.selected) {
			desiredColor.a = 1f;
		}

		//assign the newly calculated color
		if (buttonEnabled) {
			selectedButton.defaultColor = desiredColor;
		} else {
			selectedButton.disabledColor = desiredColor;
		}
		selectedButton.UpdateColor(buttonEnabled, true);
	}
	
	/// <summary>
	/// Sets the throttle visibility.
	/// </summary>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	private void SetThrottleVisibility(ThermoUIObjectVisibility visibility) {
		// The throttle drags the energy type button to the same visibility through a nested
		// SetUIVisibility call. The sliders are shown for any state except invisible.
		SetUIVisibility(ThermoUIObject.energyTypeButton, visibility); //likely to stay intact here
		//set the slider visibilities appropriately here
		addSliderScript.gameObject.SetActive(visibility!=ThermoUIObjectVisibility.invisible);
		remSliderScript.gameObject.SetActive(visibility!=ThermoUIObjectVisibility.invisible);
	}
	
	/// <summary>
	/// Sets the sling shot visibility.
	/// </summary>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	private void SetSlingShotVisibility(ThermoUIObjectVisibility visibility) {
	}
	
	/// <summary>
	/// Sets the sprite visibility.
	/// </summary>
	/// <param name='sprite'>
	/// Sprite.
	/// </param>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	private void SetSpriteVisibility(UISlicedSprite sprite, ThermoUIObjectVisibility visibility) {
		Color finalColor = sprite.color;
		finalColor.a = TextAlphaForVisibility(visibility);
		sprite.color = finalColor;
	}
	
	/// <summary>
	/// Sets the label visibility.
	/// </summary>
	/// <param name='label'>
	/// Label.
	/// </param>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	private void SetLabelVisibility(UILabel label, ThermoUIObjectVisibility visibility) {
		Color finalColor = label.color;
		finalColor.a = TextAlphaForVisibility(visibility);
		label.color = finalColor;
	}
	
	/// <summary>
	/// Gets the text alpha for visibility.
	/// </summary>
	/// <returns>
	/// The text alpha for visibility.
	/// </returns>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	private float TextAlphaForVisibility(ThermoUIObjectVisibility visibility){
		// Labels and sprites use 1 / 0.8 / 0.5 / 0 for selected / unselected / inactive /
		// invisible. These fade less than the button alphas of 1 / 0.5 / 0.2.
		if(visibility == ThermoUIObjectVisibility.selected){
			return 1f;
		} else if(visibility == ThermoUIObjectVisibility.unselected){
			return 0.8f;
		} else if(visibility == ThermoUIObjectVisibility.inactive){
			return 0.5f;	
		} else{
			return 0f;
		}
	}
}
