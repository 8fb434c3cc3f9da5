using UnityEngine;
using System.Collections;


public class SlingShotController: MonoBehaviour 
{
	//public field references
	public float slingShotScale = 1000.0f; //thousand joules per kelvin for slingshot
	public float minValueOnSlingShot = 100.0f;

	//private references
	private bool slingShotActive;
	private bool slingShotRelease;
	private bool ballIsMoving;
	private bool usingSlingShotUI;
	
	//private references to individual parts of slingShot object
	private GameObject slingShotPosition;
	private GameObject slingShotCurrentEnergy;

	//private references to ui elements as parts
	private UILabel slingShotCurrentEnergyLabel;
	private UISlicedSprite slingShotPositionBackground;
	private UISlicedSprite slingShotRemWorkQuarter;
	private UISlicedSprite slingShotAddWorkQuarter;
	private UISlicedSprite slingShotRemHeatQuarter;
	private UISlicedSprite slingShotAddHeatQuarter;
	private UILabel heatZoneLabelAdd;
	private UILabel workZoneLabelAdd;
	private UILabel heatZoneLabelRem;
	private UILabel workZoneLabelRem;
	private UICamera slingShotUICamera;
	private UISlicedSprite slingShotLineToPosition;

	//private slingshot energy local data
	private float addSlingShotEnergy = 0.0f;

	//color data for UI objects
	private float noPopUpBufferZone = 50.0f;
	private float originalMaxFingerPositionDistance = 190.0f;
	private Color addWorkBlue = new Color(0.0f, 100.0f/255.0f, 1.0f, 125.0f/255.0f);
	private Color addHeatRed = new Color(1.0f, 0.0f, 0.0f, 125.0f/255.0f);
	private Color remWorkBlue = new Color(0.0f, 200.0f/255.0f, 1.0f, 125.0f/255.0f);
	private Color remHeatRed = new Color(1.0f, 125.0f/255.0f, 0.0f, 125.0f/255.0f);
	private Color positionGreen = new Color(19.0f/255.0f, 1.0f, 0.0f);
	private Color addWorkBluena = new Color(0.0f, 100.0f/255.0f, 1.0f, 0.0f);
	private Color addHeatRedna = new Color(1.0f, 0.0f, 0.0f, 0.0f);
	private Color remWorkBluena = new Color(0.0f, 200.0f/255.0f, 1.0f, 0.0f);
	private Color remHeatRedna = new Color(1.0f, 125.0f/255.0f, 0.0f, 0.0f);
	private Color positionGreenna = new Color(19.0f/255.0f, 1.0f, 0.0f, 0.0f);

	
	void Start () 
	{
		//game logic system events
        ThermoEvents.PlayerBallMovementChanged += new ThermoEvents.PlayerBallMotionRefresh(BallMotionChanged); //for when the ball is moving
		ThermoEvents.ConstraintRenderUpdate += new ThermoEvents.ConstraintLineRenderNotification(ConstraintDrawingUpdate); //to update when constraint has been drawn

        //init of named objects
        slingShotPosition = GameObject.Find("SlingShotSelectorPosition");
        slingShotCurrentEnergy = GameObject.Find("SlingShotCurrentEnergyLabel");

        //init for ui elements
        slingShotCurrentEnergyLabel = slingShotCurrentEnergy.GetComponent<UILabel>();
        heatZoneLabelAdd = GameObject.Find("HeatZoneLabelAdd").GetComponent<UILabel>();
        workZoneLabelAdd = GameObject.Find("WorkZoneLabelAdd").GetComponent<UILabel>();
        heatZoneLabelRem = GameObject.Find("HeatZoneLabelRem").GetComponent<UILabel>();
        workZoneLabelRem = GameObject.Find("WorkZoneLabelRem").GetComponent<UILabel>();
        slingShotPositionBackground = slingShotPosition.GetComponentInChildren<UISlicedSprite>();
        slingShotRemWorkQuarter = GameObject.Find("SlingShotSelectorRemWorkQuarter").GetComponent<UISlicedSprite>();
        slingShotAddWorkQuarter = GameObject.Find("SlingShotSelectorAddWorkQuarter").GetComponent<UISlicedSprite>();
        slingShotAddHeatQuarter = GameObject.Find("SlingShotSelectorAddHeatQuarter").GetComponent<UISlicedSprite>();
        slingShotRemHeatQuarter = GameObject.Find("SlingShotSelectorRemHeatQuarter").GetComponent<UISlicedSprite>();
        slingShotLineToPosition = GameObject.Find("SlingShotToPositionLine").GetComponent<UISlicedSprite>();
        slingShotUICamera = GameObject.Find("ThermoUI").GetComponentInChildren<UICamera>();

        // The controller stays wired up when hidden; this flag records whether the slingshot UI is
        // shown at all.
        usingSlingShotUI = !(Singleton<GameStatus>.Instance.GetUIVisibility(ThermoUIObject.slingShotControl) == ThermoUIObjectVisibility.invisible); //for only using part, escaping when off
		slingShotPositionBackground.gameObject.SetActive(false); //start clear
		AnimateUIOut();
		// Runs after AnimateUIOut, which disables the button, so the knob starts out pressable.
		slingShotPosition.GetComponent<UIButton>().isEnabled = true;
	}

	//removes event references upon ending of program
	void OnDestroy()
	{
		ThermoEvents.PlayerBallMovementChanged -= new ThermoEvents.PlayerBallMotionRefresh(BallMotionChanged);
		ThermoEvents.ConstraintRenderUpdate -= new ThermoEvents.ConstraintLineRenderNotification(ConstraintDrawingUpdate);
	}
	
	void Update () 
	{
		//logic action is upon release, but visuals have to update before release based on control states
		//if release, do the moveman
		if(slingShotRelease)
		{
            //check if no energy has been expended, send completed move even if true, just got the secret move
            bool isNoMove = addSlingShotEnergy == 0.0f;
            // A release with zero energy still reports a finished (unsuccessful) slingshot, so
            // listeners can close the move out even though MakeMove moves nothing.
            if (isNoMove && (Singleton<GameStatus>.Instance.CurrentConstraint != Constraint.unknown) && ThermoEvents.SlingShotMoveFinished != null)
                ThermoEvents.SlingShotMoveFinished(false);

            //4 cases cover all (+/-) K/kg
            Singleton<LevelManager>.Instance.MakeMove(Singleton<GameStatus>.Instance.CurrentConstraint, Singleton<GameStatus>.Instance.CurrentEnergy, addSlingShotEnergy);

            //reset move, send to UI, release position button
            slingShotActive = slingShotRelease = false;
            addSlingShotEnergy = 0.0f;
			AnimateUIOut();
			// Only a zero move re-enables the knob here. After a real move, it is re-enabled by
			// ConstraintDrawingUpdate once the constraint line has finished rendering.
			if(isNoMove)
			{
				slingShotPosition.GetComponent<UIButton>().isEnabled = true;
			}

			// Skips the drag logic on the release frame, so the reset energy is not recomputed
			// from the knob's last position.
			return;
		}

		//return if not active or constraint has not been set
		if(!slingShotActive || Singleton<GameStatus>.Instance.CurrentConstraint == Constraint.unknown)
			return;

        //get window screen point
        Vector3 worldpt = slingShotUICamera.camera.ScreenToWorldPoint(Input.mousePosition);
        //set position based on world point
        slingShotPosition.transform.position = new Vector3(worldpt.x, worldpt.y, slingShotPosition.transform.position.z);
        
		//find out available energy left in system
        Vector3 newRelativePosition = slingShotPosition.transform.localPosition;
        float availableEnergyForSlingShot = Singleton<LevelManager>.Instance.CurrentEnergyAvailable();
        // Distance is measured in local space, while the knob was just placed from the camera's
        // world point.
        float distanceFromzero = Vector3.Distance(Vector3.zero, slingShotPosition.transform.localPosition); //lets try to fit every thing into this box
        float maxDistance = 0.0f;

        //prevent going out of bounds if not enough energy available to make the distance
        if (availableEnergyForSlingShot > minValueOnSlingShot)
            maxDistance = (Mathf.Log10(availableEnergyForSlingShot / slingShotScale * 10.0f)) * (originalMaxFingerPositionDistance * 1.0f);
        else if (availableEnergyForSlingShot > 0.0f)
            maxDistance = 10.0f;

        // Caps the drag radius at 190 even when more than 1000 is available. If available energy
        // is zero or negative, maxDistance stays 0 and the knob is pinned to the centre.
        float movementDistance = Mathf.Min(maxDistance, originalMaxFingerPositionDistance);
        //maxDistance may be less than zero, not sure why, so just going to avoid setting the value
        //instead of put in failsafe here which might possibly be wrong
        if (distanceFromzero > movementDistance)
            slingShotPosition.transform.localPosition = Vector3.MoveTowards(Vector3.zero, slingShotPosition.transform.localPosition, movementDistance);
		
		//limit back and forth between constraints
		if((Singleton<GameStatus>.Instance.CurrentConstraint == Constraint.volume && slingShotPosition.transform.localPosition.x < 0) || 
			(Singleton<GameStatus>.Instance.CurrentConstraint == Constraint.internalEntropy && slingShotPosition.transform.localPosition.x > 0))
		{
			// Within 50 units of the forbidden side the knob just snaps to x = 0. Past that, the
			// drag is cancelled and the level manager is told that this energy type was tried
			// under a constraint that blocks it.
			if(Mathf.Abs(slingShotPosition.transform.localPosition.x) > noPopUpBufferZone)
			{
				slingShotActive = slingShotRelease = false;
                addSlingShotEnergy = 0.0f;
				AnimateUIOut();
				slingShotPosition.GetComponent<UIButton>().isEnabled = true;
                Singleton<LevelManager>.Instance.AttemptedToToggleEnergyWithLimitedConstraint();
			}
			
			// Always clamps x to 0 on the forbidden side: volume forbids the work half (x < 0),
			// internal entropy forbids the heat half (x > 0).
			Vector3 newPosition = slingShotPosition.transform.localPosition;
			newPosition.x = 0.0f;
			slingShotPosition.transform.localPosition = newPosition;
		}
		
		//move map cursor with finger movement
		slingShotCurrentEnergyLabel.transform.localPosition = slingShotPosition.transform.localPosition + new Vector3(0.0f, 75.0f, 0.0f);

		//draw line to finger position
		DrawCenterToPositionLine();
		
		//assign power on current physics screen, polynomial using logarithmic funciton
        addSlingShotEnergy = Vector3.Distance(Vector3.zero, slingShotPosition.transform.localPosition) / originalMaxFingerPositionDistance;
        // Maps drag distance d onto 10^(d/190)/10 * slingShotScale, so 0 gives 100, half reach
        // (95) gives about 316 and full reach (190) gives 1000; the log in maxDistance is the
        // inverse of this curve.
        addSlingShotEnergy = (Mathf.Pow(10, addSlingShotEnergy) / 10.0f) * slingShotScale; //100% throttle is ~1000
        if (addSlingShotEnergy > availableEnergyForSlingShot) //limit energy to available
            addSlingShotEnergy = availableEnergyForSlingShot;

		//clear ui displays
		float backgroundOpacity = 100.0f/255.0f;
		// Starting each frame at the shared base opacity means only the quadrant under the knob is
		// drawn at full alpha below.
		string energyAction = string.Empty;
		slingShotAddHeatQuarter.alpha = backgroundOpacity;
		slingShotRemHeatQuarter.alpha = backgroundOpacity;
		slingShotAddWorkQuarter.alpha = backgroundOpacity;
		slingShotRemWorkQuarter.alpha = backgroundOpacity;

		//update number to display
		if(!slingShotActive)
			return;

		//set energy display to positive with the given temperature
		heatZoneLabelAdd.text = "+HEAT";
		workZoneLabelAdd.text = "+WORK";
		heatZoneLabelRem.text = "-HEAT";
		workZoneLabelRem.text = "-WORK";

		//fire the check for what energy is being used if its crossing a threshold line
        //add heat case
		if(newRelativePosition.x > 0.0f && newRelativePosition.y > 0.0f) //add heat case
		{
			// Under the internal entropy constraint, heat quadrants give zero energy instead of
			// cancelling the drag.
			if(Singleton<GameStatus>.Instance.CurrentConstraint != Constraint.internalEntropy)
			{
				slingShotAddHeatQuarter.alpha = 1.0f;
				energyAction = "+HEAT";
				heatZoneLabelAdd.text = string.Empty;
				// The energy change is raised only when the selection actually differs, so
				// dragging within one quadrant does not fire it every frame.
				if(ThermoEvents.GameStatusEnergyChange != null && Singleton<GameStatus>.Instance.CurrentEnergy != EnergySelection.heat)
					ThermoEvents.GameStatusEnergyChange(EnergySelection.heat); //switch energy selection to use the heat
			}
			else
			{
				addSlingShotEnergy = 0.0f;
			}
		}//remove heat case
		else if(newRelativePosition.x > 0.0f && newRelativePosition.y < 0.0f) //remove heat case
		{
			if(Singleton<GameStatus>.Instance.CurrentConstraint != Constraint.internalEntropy)
			{
				slingShotRemHeatQuarter.alpha = 1.0f;
				energyAction = "-HEAT";
				heatZoneLabelRem.text = string.Empty;
				if(ThermoEvents.GameStatusEnergyChange != null && Singleton<GameStatus>.Instance.CurrentEnergy != EnergySelection.heat)
					ThermoEvents.GameStatusEnergyChange(EnergySelection.heat); //switch energy selection to use the heat
			}
			else
			{
				addSlingShotEnergy = 0.0f;
			}
		}//add work case
		else if(newRelativePosition.x < 0.0f && newRelativePosition.y > 0.0f) //add work case
		{
			// Under the volume constraint, work quadrants give zero energy.
			if(Singleton<GameStatus>.Instance.CurrentConstraint != Constraint.volume)
			{
				slingShotAddWorkQuarter.alpha = 1.0f;
				energyAction = "+WORK";
				workZoneLabelAdd.text = string.Empty;
				if(ThermoEvents.GameStatusEnergyChange != null && Singleton<GameStatus>.Instance.CurrentEnergy != EnergySelection.work)
					ThermoEvents.GameStatusEnergyChange(EnergySelection.work); //switch energy selection to use the work
			}
			else
			{
				addSlingShotEnergy = 0.0f;
			}
		}//remove work case
		else if(newRelativePosition.x < 0.0f && newRelativePosition.y < 0.0f) //remove work case
		{
			if(Singleton<GameStatus>.Instance.CurrentConstraint != Constraint.volume)
			{
              	slingShotRemWorkQuarter.alpha = 1.0f;
			    energyAction = "-WORK";
				workZoneLabelRem.text = string.Empty;
				if(ThermoEvents.GameStatusEnergyChange != null && Singleton<GameStatus>.Instance.CurrentEnergy != EnergySelection.work)
					ThermoEvents.GameStatusEnergyChange(EnergySelection.work); //switch energy selection to use the work
			}
			else
			{
				addSlingShotEnergy = 0.0f;
			}
		}

		//update the center letter displays
		slingShotCurrentEnergyLabel.text = energyAction + '\n' + addSlingShotEnergy + " KJ/kg";

        //reset sign of slingshot energy
        if (newRelativePosition.y < 0.0f)
            addSlingShotEnergy = addSlingShotEnergy * -1.0f;
	}
	
	//-------------------------------------------
	//----------------------helper methods--------------------
	//-------------------------------------------

	//hopefully fixed the bug with this ugly hack
	//for when its possible to slingshot the object
	private void ConstraintDrawingUpdate(bool completedRendering)
	{
		// Visibility is read again on every render notification, because it can change between
		// levels.
		usingSlingShotUI = !(Singleton<GameStatus>.Instance.GetUIVisibility(ThermoUIObject.slingShotControl) == ThermoUIObjectVisibility.invisible);
        if (usingSlingShotUI && completedRendering)
        {
			slingShotPosition.GetComponent<UIButton>().isEnabled = true;
        }
	}

	//for mouse clicks, returns if hit or not
	private void OnPress(bool isDown)
	{
		//return if UI is invisible
		if(Singleton<GameStatus>.Instance.GetUIVisibility(ThermoUIObject.slingShotControl) == ThermoUIObjectVisibility.invisible)
			return;
	
		//play audio for UI clicks
		if(ThermoEvents.ThermoTouchEvent != null)
			ThermoEvents.ThermoTouchEvent(ThermoUIObject.slingShotControl);

		//return if ball is currently moving
		if(ballIsMoving)
			return;

		//begin displaying UI
		slingShotActive = isDown;
		// Press starts a drag; the matching release sets the flag that Update consumes once, on
		// the next frame.
		slingShotRelease = !isDown;

		//notify when ui stuff starts
		if(ThermoEvents.SlingShotInUse != null)
			ThermoEvents.SlingShotInUse(slingShotActive);

		//begin animating ui
		if(slingShotActive)
		{
			AnimateUIIn();
		}
	}

	//animates UI attributes
	private void AnimateUIIn()
	{
		TweenColor.Begin(slingShotAddHeatQuarter.gameObject, 0.5f, addHeatRed);
		TweenColor.Begin(slingShotRemHeatQuarter.gameObject, 0.5f, remHeatRed);
		TweenColor.Begin(slingShotAddWorkQuarter.gameObject, 0.5f, addWorkBlue);
		TweenColor.Begin(slingShotRemWorkQuarter.gameObject, 0.5f, remWorkBlue);
		
		//displaying the position spot
		slingShotPositionBackground.gameObject.SetActive(true);
		// Alpha is set to 0 before the tween, so the spot fades in from transparent rather than
		// popping in.
		slingShotPositionBackground.alpha = 0.0f;
		TweenColor.Begin(slingShotPositionBackground.gameObject, 0.5f, positionGreen);
		
		//display the line to center
		slingShotLineToPosition.gameObject.SetActive(true);
		DrawCenterToPositionLine();

		//update text displays
		heatZoneLabelAdd.text = "+HEAT";
		workZoneLabelAdd.text = "+WORK";
		heatZoneLabelRem.text = "-HEAT";
		workZoneLabelRem.text = "-WORK";
		slingShotCurrentEnergyLabel.text = "0 KJ/kg";
	}

	//clears out ui from view for a new animation out
	private void AnimateUIOut()
	{
		// The "na" colours have zero alpha, so the quadrants fade out over 1.5 s while keeping
		// their hue.
		TweenColor.Begin(slingShotAddHeatQuarter.gameObject, 1.5f, addHeatRedna);
		TweenColor.Begin(slingShotRemHeatQuarter.gameObject, 1.5f, remHeatRedna);
		TweenColor.Begin(slingShotAddWorkQuarter.gameObject, 1.5f, addWorkBluena);
		TweenColor.Begin(slingShotRemWorkQuarter.gameObject, 1.5f, remWorkBluena);
		
		//update test displays
		heatZoneLabelAdd.text = string.Empty;
		workZoneLabelAdd.text = string.Empty;
		heatZoneLabelRem.text = string.Empty;
		workZoneLabelRem.text = string.Empty;
		slingShotCurrentEnergyLabel.text = string.Empty;
		// The knob is disabled here; each caller that wants it live again re-enables it
		// afterwards.
		slingShotPosition.GetComponent<UIButton>().isEnabled = false;
		
		//hide position spot
        slingShotPositionBackground.gameObject.SetActive(false);
		
		//hide line from center
        slingShotLineToPosition.gameObject.SetActive(false);
    }

	//fires event for updates to movement based of human player
	private void BallMotionChanged(bool isBallMoving)
	{
		ballIsMoving = isBallMoving;
	}

	//changes line from objest position to origin center
	//uses two axis to calculate the proper distance in these cases
	//doesnt look great but accepted for demonstration purposes
	private void DrawCenterToPositionLine()
	{
		//get side lengths of right triangle, single parameter for distance from origin
		float hypotenuse = Vector3.Distance(Vector3.zero, slingShotPosition.transform.localPosition);
		float verticalLength = slingShotPosition.transform.localPosition.y;
		float horizontalLength = slingShotPosition.transform.localPosition.x;
		
		//scale by the distance parameter, original sprite is pixel width 32, 10 is chosen due to artist
		//originally had the line height as not the complete distance, but 10 pixels below so it doesnt connect
		//with the position obejct for a nice clean look
		if(hypotenuse != 0.0f)
			slingShotLineToPosition.transform.localScale = new Vector3(10.0f, hypotenuse, 1.0f);
		else
			slingShotLineToPosition.transform.localScale = new Vector3(10.0f, 1.0f, 1.0f);

		//arc tan for horizontal angle adjustment, this arrow sprite is oriented 0 degrees in the direction to the
		//right which is the positive x axis, adjust to 90 degrees to get to normal direction
		if(hypotenuse != 0.0f)
		{
			// Atan2 gives the angle from +x; subtracting 90 turns the sprite's vertical length
			// axis toward the knob. With the knob on the centre, the previous rotation is kept.
			slingShotLineToPosition.transform.eulerAngles = new Vector3(0.0f, 0.0f, Mathf.Rad2Deg * Mathf.Atan2(verticalLength, horizontalLength) - 90.0f);
		}
	}
	
	//--------------------
	//-----------------system timing---------------
	//--------------------

	//runs when ball is active to turn off the ui at midpoint until the throttle moves around the world
	IEnumerator FinalAnimateCleanup()
	{
		//wait for this long
		float cleanupStart = Time.time;
		// The knob is disabled for the 0.5 s in which the line keeps tracking it; the spot and
		// line are hidden afterwards.
		slingShotPosition.GetComponent<UIButton>().isEnabled = false;

		//prepare to accept a done, or something is not invisible for the ball move
		while(Time.time - cleanupStart < 0.5f)
		{
			DrawCenterToPositionLine();
			yield return null;
		}

		//hide position spot
        slingShotPositionBackground.gameObject.SetActive(false);
		
		//hide line from center
        slingShotLineToPosition.gameObject.SetActive(false);
	}
}
