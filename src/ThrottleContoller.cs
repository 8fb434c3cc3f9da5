using UnityEngine;
using ConsoleApplication1;

public class ThrottleContoller: MonoBehaviour 
{
    //reference to user ball object
	private GameObject userBall;
    private GameObject sliderButton;

    //references to special unity ui object scripts
    private UISlider throttleAddSlider;
	private UISlider throttleRemoveSlider;
    private UISlider throttleSlider;
    private UIButton heatUIButton;
    private UIButton workUIButton;
    private UIButton sliderButtonScript;
	
	//references to obejcts with energy action and direction
	private int direction = 1;
	private float throttleScale = 1000.0f; // joules per kelvin, constraint for throttling
	
	//world points, for comparing to the thermopoint for updates
	private Vector3 currentPosition;
    private Vector3 graphOrigin;
	
	//omega variables for position ball and constraint paths
	private ThermoPoint currentThermoPoint;
	private Vector3[] currentPathPoints;
	private UILabel currentEnergyLabel;
	
	//tracking throttle activity
	private float throttle = 0.0f;
	private float slingShotEnergy = 0.0f;
	private float remainingEnergy = 0.0f;
	private float previousEnergy = 0.0f;
	private float leftoverEnergy = 0.0f;
	private bool useThrottleUI = true;
	private bool noThrottle = false;
	
	//ui gameobjects
	private GameObject slingShotPanel;
	private GameObject throttlePanel;
	
	//throttle modification
	private bool throttleChanged;
    private bool inMoveCompletion;

	//running tallys for total heat and total work
	private float runningHeat;
	private float runningWork;
		 
	// Use this for initialization
	void Start () 
	{
        //get references from the named helper functions
        userBall = GameObject.Find("PlayerBall");
		graphOrigin = GameObject.Find("ThermoSurface").transform.position;
        throttleAddSlider = GameObject.Find("ThrottleAddSlider").GetComponent<UISlider>();
        throttleRemoveSlider = GameObject.Find("ThrottleRemoveSlider").GetComponent<UISlider>();
        throttleSlider = throttleAddSlider;
        sliderButton = GameObject.Find("ThrottleAddRemoveThumb");
        sliderButtonScript = sliderButton.GetComponent<UIButton>();
        currentEnergyLabel = GameObject.Find("ThrottleCurrentEnergyLabel").GetComponent<UILabel>();
        slingShotPanel = GameObject.Find("EnergySlingShotUIView");
        throttlePanel = GameObject.Find("EnergyThrottleUIView");

        //setup event hooks
        //Energy type changed in the GameStatus class
		ThermoEvents.EnergyChange += new ThermoEvents.EnergyTypeClickEventHandler(EnergyChange);
		ThermoEvents.ThrottleChange += new ThermoEvents.ThrottleInputChange(OnThrottleChange);	//throttle change from velocity ball drag
		ThermoEvents.AddSlingShotEnergy += new ThermoEvents.SlingShotHit(AddSlingShotEnergy);	//secret momentum move from slingshot
		ThermoEvents.UITypeChange += new ThermoEvents.UITypeChangeHandler(ChangeThrottleType);
        ThermoEvents.ConstraintRenderUpdate += new ThermoEvents.ConstraintLineRenderNotification(ConstraintDrawingUpdate);
        ThermoEvents.PlayerBallMovementChanged += new ThermoEvents.PlayerBallMotionRefresh(UpdateBallPosition);
		
        //fix some stuff up, set start position and grab UI scripts
        userBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(100.0f, 0.01f), graphOrigin);
		currentPosition = userBall.transform.position;
        currentThermoPoint = ThermoMath.RealPointToThermoPoint(currentPosition, graphOrigin);
		// The starting path is the temperature constraint with heat.
		currentPathPoints = ThermoMath.GetConstraintPath(Constraint.temperature, -1.0, ENERGY_TYPE.HEAT, currentPosition, graphOrigin);
        UpdatePositionStats() ;

		//make sure to get the state back right with ball motion in game states
		if(ThermoEvents.GameStatusPlayerBallMovementChanged != null)
			ThermoEvents.GameStatusPlayerBallMovementChanged(false);
		if(ThermoEvents.SlingShotInUse != null)
			ThermoEvents.SlingShotInUse(useThrottleUI);
    }

    //removes event references
    void OnDestroy()
    {
        ThermoEvents.EnergyChange -= new ThermoEvents.EnergyTypeClickEventHandler(EnergyChange);
        ThermoEvents.ThrottleChange -= new ThermoEvents.ThrottleInputChange(OnThrottleChange);
        ThermoEvents.AddSlingShotEnergy -= new ThermoEvents.SlingShotHit(AddSlingShotEnergy);
        ThermoEvents.UITypeChange -= new ThermoEvents.UITypeChangeHandler(ChangeThrottleType);
        ThermoEvents.ConstraintRenderUpdate -= new ThermoEvents.ConstraintLineRenderNotification(ConstraintDrawingUpdate);
        ThermoEvents.PlayerBallMovementChanged -= new ThermoEvents.PlayerBallMotionRefresh(UpdateBallPosition);
    }

    void Update () 
	{
		//return out if no throttle is needed
		if(noThrottle)
			return;
		
		//start with panels the way they are supposed to be
		slingShotPanel.SetActive(!useThrottleUI);
		throttlePanel.SetActive(useThrottleUI);
		
		//use throttle
		if(useThrottleUI)
		{
			//update during ball motion to disable throttle until completed
			if(inMoveCompletion)
				return;
            			
			//get current energy at surface
			float availableEnergy = Singleton<LevelManager>.Instance.CurrentEnergyAvailable();
			
			//exit if slider stopped in place and no useful throttle change appened and
			//check for moves not possible
			if(availableEnergy == 0.0f && throttleChanged && Input.GetMouseButtonUp(0))
            {
                // With no energy left at release, this ends the attempt instead of moving;
                // energy-used checks run only if the level says a move is still possible.
                bool movePossible = Singleton<LevelManager>.Instance.CheckIfMoveAvailable();
                if (movePossible)
                    Singleton<LevelManager>.Instance.CheckIfAllEnergyUsed();
				throttleSlider.sliderValue = 0.0f;
				throttleChanged = false;
				return;
			}
			
			//clear throttle if not enough change
			throttle = (throttleSlider.sliderValue <= 0.015) ? 0.0f : throttleSlider.sliderValue;

			//exponential function change from the scaled width, keeps the fine control near the low end throttle controls
			if(throttle > 0.0f)
				throttle = (Mathf.Pow(10, throttle) / 10.0f) * throttleScale; //100% throttle is ~1000
			
			//assign back to throttle thing for label update which is different than actual scalar time step
			float throttleSent = throttle;
			
			//scale energy change for space argument
			throttle *= Time.deltaTime;
			
			//limit throttle
			if(throttle > availableEnergy)
			{
				throttle = availableEnergy;
				
				//reset this for label usage also, for throttle setting in the PlayerMotionController
				throttleSent = throttle / Time.deltaTime;
				// Moves the slider back to the value whose curve output equals the capped rate per
				// second. This is the inverse of 10^v/10 * 1000, so a rate of 100 gives a slider
				// value of 0.
				throttleSlider.sliderValue = Mathf.Log10(throttleSent / throttleScale * 10.0f);
			}
			
			//update the current throttle energy UI
			currentEnergyLabel.text = ((Mathf.Round((direction * throttleSent) * 1000.0f)) / 1000.0f) + " kJ/kg" + '\n';
			
			//if stop moving throttle set back to zero
			//might put this somewhere else, this is getting kinda choppy in the animations
			if(Input.GetMouseButtonUp(0))
			{
				throttleChanged = false;
				throttle = leftoverEnergy = 0.0f;
				
				//slider smack with a twist, while animated out disable slider control
				SpringPosition.Begin(sliderButton, Vector3.zero, 15.0f);
				// Blocks throttle input until ConstraintDrawingUpdate reports that rendering is
				// complete, which clears this flag and re-enables the thumb.
				inMoveCompletion = true;
                sliderButtonScript.isEnabled = false;
				
				//listened to by level manager for extra requirements
				if(ThermoEvents.GameStatusPlayerBallMovementChanged != null)
					ThermoEvents.GameStatusPlayerBallMovementChanged(false);
				return;
			}
			
			if(throttle == 0)
				return;
			
			//perform the movement with new Constraint class
			Singleton<LevelManager>.Instance.MakeMove(Singleton<GameStatus>.Instance.CurrentConstraint, Singleton<GameStatus>.Instance.CurrentEnergy, throttle);
			
			//if constraint is unknown, no move can be made; the slider goes back to rest
			if(Singleton<GameStatus>.Instance.CurrentConstraint == Constraint.unknown)
			{
				throttleSlider.sliderValue = 0.0f;
				throttleChanged = false;
				return;
			}
			
			//begin moving, no going back
			if(ThermoEvents.GameStatusPlayerBallMovementChanged != null)
				ThermoEvents.GameStatusPlayerBallMovementChanged(true);
			
			//add to running totals
			if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.heat)
				runningHeat += throttle;
			else if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.work)
				runningWork += throttle;
			
            //update current position
            //slight messup with the threshold, throttle sets back to zero within the slot but
            //doesnt show actual energys used if it did
            Vector3 previousPosition = currentPosition;
            float workingThrottle = throttle;
            userBall.transform.position = currentPosition = ThermoMath.GetRealPointAtEnergy(
                                                                Singleton<GameStatus>.Instance.CurrentConstraint,
                                                                (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy,
																currentThermoPoint.T, currentThermoPoint.V,
                                                                direction * (workingThrottle + leftoverEnergy), graphOrigin);


            //update point
            currentThermoPoint = ThermoMath.RealPointToThermoPoint(currentPosition, graphOrigin);

			//test for minimization
			if(currentPosition == previousPosition)
				leftoverEnergy += workingThrottle;
			else
				leftoverEnergy = 0.0f;
		}
		else //use slingShotEnergy, add states as quickly as possible
		{
			//quit if no slingShotEnergy to dispurse
			if(slingShotEnergy == 0.0f || Singleton<GameStatus>.Instance.CurrentConstraint == Constraint.unknown)
				return;
			
			//scale energy change for space argument
			throttle = slingShotEnergy * Time.deltaTime / 2.0f;
			// Drains the slingshot energy over about 2 s regardless of size: each frame spends
			// slingShotEnergy * dt / 2.
			remainingEnergy -= throttle;
			
			//set throttle as remaining engery so the difference is not lost
			if(remainingEnergy < 0.0f)
			{
				// On the overshoot frame, only what was left is spent (remainingEnergy has gone
				// negative by the excess).
				throttle = remainingEnergy + throttle;
			}
			
			//begin moving energy through, dont look back
			if(ThermoEvents.GameStatusPlayerBallMovementChanged != null)
				ThermoEvents.GameStatusPlayerBallMovementChanged(true);
			
			//add to running totals
			if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.heat)
				runningHeat += throttle;
			else if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.work)
				runningWork += throttle;
			
            //update current position
            userBall.transform.position = currentPosition = ThermoMath.GetRealPointAtEnergy(
                                                            Singleton<GameStatus>.Instance.CurrentConstraint,
                                                            (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy,
                                                            currentThermoPoint.T, currentThermoPoint.V,
                                                            direction * throttle, graphOrigin);

            //update point
            currentThermoPoint = ThermoMath.RealPointToThermoPoint(currentPosition, graphOrigin);

			//go back to zero if done, slingshot is on its last breath
			if(remainingEnergy < 0.0f)
			{
				// The final totals are set exactly to the pre-shot total plus the shot, which
				// discards accumulated per-frame rounding.
				if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.heat)
					runningHeat = previousEnergy + slingShotEnergy;
				else
					runningWork = previousEnergy + slingShotEnergy;
				
				//update running(complete) heat and work totals
				if(ThermoEvents.GameStatusRunningHeatChange != null) 
					ThermoEvents.GameStatusRunningHeatChange(runningHeat);
				if(ThermoEvents.GameStatusRunningWorkChange != null) 
					ThermoEvents.GameStatusRunningWorkChange(runningWork);
				
				//stop moving there
				if(ThermoEvents.GameStatusPlayerBallMovementChanged != null)
					ThermoEvents.GameStatusPlayerBallMovementChanged(false);
				
				//new event to notify when sling shot finished
				if(ThermoEvents.SlingShotMoveFinished != null)
					ThermoEvents.SlingShotMoveFinished(true);
				
				//reset slingshot and remaining
				throttle = remainingEnergy = slingShotEnergy = 0.0f;
			}
		}

		//notify game state about the running totals if theres energy running through
		//had to update outside of the containing if structures for the UI to update proper at the end of the move
		if(ThermoEvents.GameStatusRunningHeatChange != null) 
			ThermoEvents.GameStatusRunningHeatChange(runningHeat);
		if(ThermoEvents.GameStatusRunningWorkChange != null) 
			ThermoEvents.GameStatusRunningWorkChange(runningWork);
		
		//update UI in the scene
		UpdatePositionStats();
	}
	
	//-------------------------------------------
	//----------------------helper methods--------------------
	//-------------------------------------------
	
	//handles events for changes in the throttle with the nifty UI slider
	//requires a solve at the constraint for each step here
	private void OnThrottleChange()
	{
		// Whichever slider sits higher is active. Ties go to the add slider.
		throttleSlider = (throttleRemoveSlider.sliderValue > throttleAddSlider.sliderValue) ? throttleRemoveSlider : throttleAddSlider;
		
		//ignore double zero,
		if(throttleSlider.sliderValue <= 0.015)
			return;
		
		//start from the level's totals, which a level load clears
		runningHeat = Singleton<GameStatus>.Instance.TotalHeat;
		runningWork = Singleton<GameStatus>.Instance.TotalWork;
		
		//flag - 1 with += if remove, to align with axis pointing out for math help
		int vectorDirection = (throttleRemoveSlider.sliderValue > throttleAddSlider.sliderValue) ? -1 : 1;		
		
		//let things know about the direction change
		if(ThermoEvents.ThrottleVectorChange != null)
			ThermoEvents.ThrottleVectorChange(vectorDirection, throttleSlider.sliderValue);

		direction = vectorDirection;
		throttleChanged = true;
    }
	
	//this is used to add a bunch of heat/work energy over a considerably shot perid
	//like a sling shot effect
	private void AddSlingShotEnergy(float addEnergy)
	{
		//special accretion if first timeover the surface
		//remaining engering is the energnerheat
		if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.heat)
			previousEnergy = Singleton<GameStatus>.Instance.TotalHeat;
		else
			previousEnergy = Singleton<GameStatus>.Instance.TotalWork;
		//start from the level's totals, which a level load clears
		runningHeat = Singleton<GameStatus>.Instance.TotalHeat;
		runningWork = Singleton<GameStatus>.Instance.TotalWork;
		
		//+/- - depends on the images used so switched to an int for local use
		direction = (int)Mathf.Sign(addEnergy);
		// Only the magnitude is stored; the sign lives in direction. A zero input leaves
		// slingShotEnergy at 0, so no move is made.
		slingShotEnergy = remainingEnergy = Mathf.Abs(addEnergy);
		
		//set direction to editor and make the move available to update the secret move label
		if(ThermoEvents.ThrottleVectorChange != null)
			ThermoEvents.ThrottleVectorChange(direction, slingShotEnergy);
	}
	
	//toggle energy type(s) used by the throttle
	//this shows the throttle which is controlling the energy type
	private void EnergyChange()
	{
		//switch back on, joules per kelvin constraints for throttling with the x axis, not combined with any other method for now
		currentPathPoints = ThermoMath.GetConstraintPath(Singleton<GameStatus>.Instance.CurrentConstraint, -1.0, (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy, currentPosition, graphOrigin);
	}
	
	//change of throttle type, solely based on numerical input from ui
	private void ChangeThrottleType(int useThrottle)
	{
		// none disables all energy input, throttle selects the throttle, and any other value
		// selects the slingshot.
		noThrottle = useThrottle == (int)EnergyControllerType.none;
		useThrottleUI = useThrottle == (int)EnergyControllerType.throttle;
	}
	
	//fromthermoman, animation flags, ui activation flags,
	//imagery flags and basic level progression flags with this hook
	private void ConstraintDrawingUpdate(bool completedRendering)
	{
        // The throttle stays locked while a constraint line is still rendering.
        inMoveCompletion = !completedRendering;
        if (useThrottleUI && completedRendering)
        {
            throttleSlider.sliderValue = 0.0f;
            sliderButtonScript.isEnabled = true;
        }
    }
	
	//helper method to update the ball at the position point initself
	private void UpdateBallPosition(bool isMoving)
	{
		if(isMoving == false)
		{
			//update current position upon completion of throttle time
			currentPosition = userBall.transform.position;
            currentThermoPoint = ThermoMath.RealPointToThermoPoint(currentPosition, graphOrigin);
			
			//update the UI with new Values
			UpdatePositionStats();
		}
	}
	
	//helper method to update the game status
	//Only real game logic is passing along a message to update the current temperature, pressure, volume, internal energy, and entropy
	private void UpdatePositionStats()
	{
		Singleton<GameStatus>.Instance.SetPositionLabelText(ThermoMath.ThermoPointToFullStringWithNewlines(currentThermoPoint, true));
	}
}
