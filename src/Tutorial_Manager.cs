/*
 * Runs an eight-level guided tutorial on a 3D thermodynamic surface and then hands off to an
 * unguided level 9. Each level is a coroutine that runs one switch case per call, picked by the
 * shared subState counter, and then advances subState and textCount. Player touches
 * (TouchToContinue), the tutorial panel and energy buttons, and BallManager's MoveComplete event
 * call the level entry methods to run the next step. Goal steps rewind subState so the same step
 * repeats until the level's goal count is met. That last goal switches currentState, and the
 * coroutine then resets subState to -1, shows the level-complete screen while adding its score
 * into totalScore, logs the level end and calls the next level's entry method. Camera flights go
 * through iTween using the shared lookTarget object and camPath array, and allowTouch decides
 * whether a touch may advance the script.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A Unity component. Start wires up references and static event subscriptions, Update rewrites the
/// stats labels every frame, and everything else runs from coroutines started by events. Several
/// inspector fields (hitCamUI, constraintManager, ballManager) are overwritten in Start by scene
/// lookups.
/// </summary>
public class Tutorial_Manager : MonoBehaviour {
	
	/// <summary>
	/// Values 1 to 8 are the tutorial levels in play order and match the level numbers Update
	/// prints. BeginTutorialFromCoroutine also receives the unnamed value 9 (ALL_REGIONS + 1) for
	/// level 9. NOT_IN_TUTORIAL is the state both before any level starts and during level 9's
	/// play.
	/// </summary>
	public enum TUTORIAL_STATE {
		NO_LEVEL_SELECTED 	= -1,
		NOT_IN_TUTORIAL 	= 0,
		MOVING 				= 1,
        CONSTRAINT          = 2,
        FREEPLAY            = 3,
        WORK_INTRO          = 4,
        ALLCONSTRAINT       = 5,
        SUPER_HEATED        = 6,
        SUPER_CRITICAL      = 7,
        ALL_REGIONS         = 8
    };

    #region Camera References: Should be assigned in inspector
    /// <summary>
    /// Only LevelNinePlay turns this camera on; ClearCameras turns it off.
    /// </summary>
    public Camera    markersCam;
	public Camera 	heatclubCam;
	public Camera 	workclubCam;
	/// <summary>
	/// The UICamera fields are switched separately from the Camera that draws the same button
	/// group. For example, level 1 step 11 turns the hit, work and heat UICameras off while their
	/// cameras stay on, so the buttons remain on screen.
	/// </summary>
	public UICamera workclubCamUI;
	public UICamera heatclubCamUI;
	/// <summary>
	/// hitCamUI is replaced in Start by the UICamera found under the "UI_HitRegion" object, so
	/// whatever the inspector holds is discarded.
	/// </summary>
	public Camera 	hitCam;
	public UICamera	hitCamUI;
	public Camera	energyCam;
	public Camera 	statsHudCam;
	public UICamera statsHudCamUI;
    /// <summary>
    /// Shows the feedback panel. Several steps turn it off for the length of a camera flight and
    /// back on when the flight's wait ends.
    /// </summary>
    public Camera   feedbackCam;
	public Camera	moveCounterCam;
	public Camera	axisCam;
	public Camera 	distanceMarkerCam;
	public Camera	surfaceMarkerCam;
	#endregion
	
	#region UI Elements: Should be assigned in inspector
	/// <summary>
	/// Holds the two clips that AnimateFeedbackBox plays forwards or backwards:
	/// "TutorialFeedbackModal" and "TutorialFeedbackModalTopCorner".
	/// </summary>
	public GameObject 	feedBackPanel;
	public UILabel		feedBackHeader;
	public UILabel 		feedBackLabel;
	public UILabel		hintLabel;
	/// <summary>
	/// Rewritten by Update every frame from globalVals.currentPosition, as long as that value is
	/// set.
	/// </summary>
	public UILabel 		positionLabel;
	public UILabel 		bonusStaticLabel;
	/// <summary>
	/// Shows moves left per goal, computed in Update as minimumNumberMoves / numberGoals - moves.
	/// </summary>
	public UILabel 		bonusLabel;
	public UILabel 		currentLevelLabel;
	public UILabel 		scoreLabel;
	public UISlicedSprite scoreBacking;
	public UISlicedSprite scoreBackground;
	/// <summary>
	/// The four arrow objects are shown with a queued animation at the steps that point at a
	/// control. ClearArrows hides them all and stops their clips.
	/// </summary>
	public GameObject	downRightArrow;
    public GameObject   leftDownArrow;
    public GameObject   longLeftDownArrow;
    public GameObject   longLeftArrow;
    /// <summary>
    /// Magnitude buttons for work and heat. Levels reveal them one group at a time with SetActive,
    /// and ClearButtons hides them all at the end of each level.
    /// </summary>
    public GameObject	smallWorkButton;
	public GameObject 	mediumWorkButton;
	public GameObject 	largeWorkButton;
	public GameObject 	smallHeatButton;
	public GameObject 	mediumHeatButton;
	public GameObject 	largeHeatButton;
    /// <summary>
    /// Constraint selector buttons in the position panel, plus the energy selection ("Add Energy" /
    /// "Select Energy") button that drives level 1 steps 9 and 10.
    /// </summary>
    public GameObject   PressureButton;
    public GameObject   VolumeButton;
    public GameObject   TemperatureButton;
    public GameObject   EntropyButton;
    public GameObject   InternalEnergyButton;
    public GameObject   EnergySelectionButton;
    #endregion
	
	#region Managers
	/// <summary>
	/// Public, but Start reassigns it from the "Globals" object, as it does ballManager.
	/// </summary>
	public ConstraintManager	constraintManager;
	public BallManager			ballManager;
	/// <summary>
	/// Runs the level-complete screen. Its completeStarted flag is polled by the levels to know
	/// when the screen has finished, and its finalScore is added to totalScore.
	/// </summary>
	private LevelCompleteManager levelComplete;
	#endregion
	
	#region Points: Determine where goals and player will be
	/// <summary>
	/// The goal column. Every placement of it in this class also writes the same position to
	/// globalVals.previousGameEndPoint through a chained assignment. The move handler and
	/// LookThroughBallToEndPoint read the goal from that global rather than from this object.
	/// </summary>
	public GameObject 	endPoint;
	/// <summary>
	/// Looked up by name in Start. Its position is converted to thermo coordinates for
	/// globalVals.currentPosition, and it is teleported between goals.
	/// </summary>
	private GameObject	gameBall;
	// The running level's start record; its end record carries the same goal
	private ADALevelStart	levelStart;
	#endregion
	
	#region Animation specific properties
	/// <summary>
	/// Time.time at which EndMoveHover began its replay. The replay lasts until 3.5 s after this
	/// value.
	/// </summary>
	private float 		startTime 		= -1f;
	/// <summary>
	/// One direction flag shared by both feedback-panel clips. Each AnimateFeedbackBox call flips
	/// it, so calls must alternate open and close no matter which clip they name.
	/// </summary>
	private int			animateDirection = 1;
	/// <summary>
	/// Set by TouchToContinue while a replay runs, so that EndMoveHover ends its wait loop early.
	/// </summary>
	private bool		skipReplay		= false;
	/// <summary>
	/// True while EndMoveHover's camera orbit runs. The move handler polls it each fixed step
	/// before going on, and TouchToContinue treats a touch during it as a skip.
	/// </summary>
	private bool		startedReplay	= false;
	#endregion
	
	#region Game Properties: Set when tutorial level is being initialized
	/// <summary>
	/// Its tpvOrigin transform is the origin passed to every ThermoMath conversion between thermo
	/// points and world positions.
	/// </summary>
	private GraphManager graphManager;
	private GlobalValues globalVals;
	private string 		tutorialHeader		= "Welcome";
	/// <summary>
	/// Index into the current level's text array. It is incremented together with subState after
	/// each step; steps that show no new text, or that repeat, decrement it first so the next step
	/// still reads the right message.
	/// </summary>
	private int 		textCount 			= 0;
	/// <summary>
	/// The move budget for a whole level. Divided by numberGoals, it gives the per-goal figure in
	/// the moves label; it is also passed to the complete screen.
	/// </summary>
	private int			minimumNumberMoves	= -1;
	/// <summary>
	/// Counts every completed move in the level, including moves made outside a play step. Level 1
	/// starts it at -1 and the other levels at 0.
	/// </summary>
	private int 		totalNumberMoves 	= -1;
	/// <summary>
	/// Moves spent on the current goal. The move handler increments it, clears it on a goal, and
	/// clears it again when the failure threshold sends the ball back.
	/// </summary>
	private int 		moves				= 0;
	/// <summary>
	/// Goals in the level. It must be non-zero before Update divides by it; each level's
	/// initialization sets it before the level's first yield.
	/// </summary>
	private int			numberGoals 		= -1;
	private int			numberLevels 		= 8;
	/// <summary>
	/// Goals scored in the current play round. The goal steps increment it and pick the next goal
	/// position from its new value; the move handler reads the old value to choose its message.
	/// </summary>
	private int			goalsScored 		= 0;
	/// <summary>
	/// Floating message display. Its Add calls take text, colour and duration in seconds.
	/// </summary>
	public HUDText 		errorHud;
	#endregion
	
	#region Tutorial Message Strings
	/// <summary>
	/// Each array's length equals the number of messages its level reads through textCount. Adding
	/// a message means raising the length and shifting that level's step numbers to match.
	/// </summary>
	private string[] 	movingTutorialText 			= new string[13];
    private string[]    constraintTutorialText      = new string[12];
    private string[]    freeplayTutorialText        = new string[4];
    private string[]    workTutorialText            = new string[5];
    private string[]    allConstraintsTutorialText  = new string[4];
    private string[]    superHeatedVaporTutorialText = new string[3];
    private string[]    superCriticalTutorialText   = new string[3];
    private string[]    allRegionsTutorialText      = new string[5];
	#endregion
	
	#region Tutorial State Info
	/// <summary>
	/// The level being played. Update, TouchToContinue and the move handler branch on it. Each
	/// level's final goal step sets it to the next level before the complete screen shows, and
	/// level 8's last step sets NOT_IN_TUTORIAL.
	/// </summary>
	public TUTORIAL_STATE currentState;
	/// <summary>
	/// The step the current level will run on its next call. -1 means "not started", and the
	/// level's coroutine then initializes its counts and starts at 0.
	/// </summary>
	private int subState;
	/// <summary>
	/// Must be true for TouchToContinue to advance a step. Steps clear it during camera flights and
	/// whenever a button, the panel or a move should drive the next step instead.
	/// </summary>
	private bool allowTouch;
	#endregion
	
	#region Camera Positions and Directions
	/// <summary>
	/// Waypoint array reused by every iTween flight. Most flights allocate a fresh array; level 3
	/// step 2 writes into the one its step 0 allocated.
	/// </summary>
	private Vector3[] camPath;
	/// <summary>
	/// Where the ball began for the current goal. EndMoveHover measures distances from it, and the
	/// move handler teleports the ball back to it after too many failed moves.
	/// </summary>
	private Vector3   ballStartPosition;
	/// <summary>
	/// An empty object created in Start. Its transform is passed as every flight's look target and
	/// is repositioned before each flight.
	/// </summary>
	private GameObject lookTarget;
	#endregion
	
	#region Total Score Values
	/// <summary>
	/// totalScore captured just before a complete screen, so the loop can set totalScore to this
	/// base plus the screen's running finalScore.
	/// </summary>
	private int	previousTotalScore;
	private int totalScore;
	#endregion

	// Use this for initialization
	private void Start () {
		// Replaces the inspector value with the UICamera found under "UI_HitRegion".
		hitCamUI = GameObject.Find("UI_HitRegion").GetComponentInChildren<UICamera>();
		// Puts the centred panel clip at its start. AnimateFeedbackBox later sets the time itself
		// whenever it plays the clip.
		feedBackPanel.animation["TutorialFeedbackModal"].time = 0;
		
		// subState -1 makes whichever level entry runs first go through its initialization block.
		currentState = TUTORIAL_STATE.NOT_IN_TUTORIAL;
		subState = -1;
		
        // All five managers come from the single "Globals" object; a scene without it fails here.
        constraintManager = GameObject.Find("Globals").GetComponent<ConstraintManager>();
		ballManager = GameObject.Find("Globals").GetComponent<BallManager>();
		graphManager = GameObject.Find("Globals").GetComponent<GraphManager>();
		globalVals = GameObject.Find("Globals").GetComponent<GlobalValues>();
		levelComplete = GameObject.Find("Globals").GetComponent<LevelCompleteManager>();
		
		gameBall = GameObject.Find("PlayerBall");
		
		// Created once and reused as the look target of every camera flight.
		lookTarget = new GameObject();
		
		// The events are static, so the same handlers serve every button of a type. Both magnitude
		// button types share one handler, which ignores its work flag.
		Button_WorkClubSelect.buttonClick				+= EnergyRangeButtonClickEventHandler;
		Button_HeatClubSelect.buttonClick				+= EnergyRangeButtonClickEventHandler;
        Button_EnergyHit.buttonClick += EnergySelectionButtonClickEventHandler;
		// Each finished ball move reaches the tutorial through this event, carrying whether the
		// goal was hit.
		BallManager.MoveComplete							+= MoveCompletionEventHandler;
		// Every touch release reaches TouchToContinue, which decides whether it advances a step or
		// skips a replay.
		EasyTouch.On_TouchUp								+= TouchToContinue;
		Button_TutorialPanelClick.tutorialPanelClick 			+= PanelTouchEvent;
		
        // Bracketed hex codes closed by [-] are colour markup for the UILabel that shows these
        // strings. Level 1 shows text[0] to text[2] at steps 0 and 1 (step 1 runs twice), text[3]
        // to text[10] at steps 2 to 9, and text[11] and text[12] at steps 11 and 12.
        movingTutorialText[0] = "Welcome to the world of thermodynamics, where your location will be defined by temperature," +
            " specific volume, and pressure.";
		
		movingTutorialText[1] = "The 3D surface you are viewing represents possible conditions in which water can exist.";
		
		movingTutorialText[2] = "In the language of thermodynamics, we would say that the surface is defined by the equation of state (EOS).";
		
		movingTutorialText[3] = "[00ff29]The glowing yellow ball is your current location.[-]";
		
		movingTutorialText[4] = "[00ff29]The column of light emmiting from the surface is the goal.[-]";
		
		movingTutorialText[5] = "To move on the surface you'll add heat while holding a property, such as Specific Volume or Temperature, constant.";
		
		movingTutorialText[6] = "[00ff29]When a property is held constant, the line created by constraining on that property will glow yellow.[-]";
		
		movingTutorialText[7] = "This is a [00ff29]constant Volume line.[-] Now that we have a line selected, lets add energy.";
		
		movingTutorialText[8] = "This is a [00ff29]heat magnitude button.[-] It allows you to select the [00ff29]maximum[-] amount heat" +
                " to add or remove. [00ff29]Select the max heat now.[-]";
		
		movingTutorialText[9] = "Now that the maximum heat value has been selected, the next step is to [00ff29]press the \"Add Energy\" button.[-]";
		
		movingTutorialText[10] = "Great, now [00ff29]press the \"Select Energy\" button[-] to add the amount of energy displayed inside of the rings.";
		
		movingTutorialText[11] = "Fantastic! This is how you'll move around on the surface. ";
		
		movingTutorialText[12] = "[00ff29]Now, use this process and get to the randomly placed goals.[-] You will have 1 move for each goal.";

        // Step 1 shows text[1] to text[3] in a single call. text[9] appears when the third goal of
        // step 8 is scored, and text[10] and text[11] at steps 9 and 10.
        constraintTutorialText[0] = "If we only use the constant Volume line it would be impossible to get to this goal. Lets get new tools.";

        constraintTutorialText[1] = "[00ff29]This is the constant Temperature line.[-]";
		
		constraintTutorialText[2] = "[00ff29]And this is the constant Pressure line.[-]";
		
		constraintTutorialText[3] = "To view different lines just [00ff29]drag across the screen to move the camera. You can also pinch or scroll" +
                " to zoom in or out. Give it a try.[-]";
		
		constraintTutorialText[4] = "Press this area after you've tested the controls.";
		
		constraintTutorialText[5] = "By selecting Pressure or Temperature you will be able to move along that constraint line. To select a" +
                " constraint you must [00ff29]press its name in the position panel.[-]";
		
		constraintTutorialText[6] = "[00ff29]Pressing a constraint name twice will switch between adding and removing heat.[-] Give it a try!";
		
		constraintTutorialText[7] = "Press this area after you've tested the position panel.";
		
		constraintTutorialText[8] = "Use constraints and heat to [00ff29]move to each goal.[-] You have 2 moves for each goal.";

        constraintTutorialText[9] = "Good job using the new constraint lines!";

        constraintTutorialText[10] = "The next goal is much further away, but we can reach it with a few new tools.";
		
		constraintTutorialText[11] = "[00ff29]Use the new magnitudes[-] to get to the goal in 2 moves.";

		// Level 3 shows message n at step n, for n from 0 to 3.
		freeplayTutorialText[0] = "You may have found it difficult to reach the goal without knowing how far the heat would move you on the surface.";

        freeplayTutorialText[1] = "For this reason take advantage of a few more tools.";

        freeplayTutorialText[2] = "[00ff29]Notice the markers along your selected constraint line and value markers along the edge of the surface.[-]";

        freeplayTutorialText[3] = "Use your new tools to get to the next goals. [00ff29]You are given 3 moves per goal.[-]";

        // Level 4 shows message n at step n, for n from 0 to 4.
        workTutorialText[0] = "So far we've only been able to use heat to move along the surface. Now, let us try using [00ff29]work[-].";
		
		workTutorialText[1] = "Work can be defined in very general terms, but we will restrict ourselves to compression or expansion types of work.";
		
		workTutorialText[2] = "Those that directly relate pressure to a change in specific volume.";
		
		workTutorialText[3] = "Use your new work magnitude buttons to reach the next goals. [00ff29]You are given 3 moves per goal.[-]";
		
		workTutorialText[4] = "Be sure to use the [00ff29]differences between heat and work[-] to your advantage!";
		
		// Level 5 step 0 shows messages 0 to 2 in one call while the camera visits the S and U
		// lines; message 3 shows at step 1.
		allConstraintsTutorialText[0] = "[00ff29]Specific Entropy(s)[-]";
		
		allConstraintsTutorialText[1] = "[00ff29]and Specific Internal Energy(u).[-]";
		
		allConstraintsTutorialText[2] = "These constraints allow you to move in new directions.";
		
		allConstraintsTutorialText[3] = "Use your new constraints to [00ff29]get to each of the goals from level 3[-] in under 3 moves.";

        // Level 6 shows message n at step n, for n from 0 to 2.
        superHeatedVaporTutorialText[0] = "We will now shift into the [00ff29]Super Heated Vapor[-] region.";

        superHeatedVaporTutorialText[1] = "In this region you will notice energy values that are very different from those observed in the Vapor Dome.";

        superHeatedVaporTutorialText[2] = "Use all of your tools to navigate this new region. [00ff29]Score 3 goals, each using 3 moves or less[-].";

        // Level 7 shows message n at step n, for n from 0 to 2.
        superCriticalTutorialText[0] = "The [00ff29]Super Critical[-] region is located at the highest pressure values on the surface.";

        superCriticalTutorialText[1] = "When Temperature is greater than the [00ff29]critical Temperature (373.95 C)[-], and Pressure is greater than the" +
            " [00ff29]critical Pressure (22060 kPa)[-] we enter this region.";

        superCriticalTutorialText[2] = "In this region the goals are slightly smaller. [00ff29]Score each goal in 3 moves or less[-].";

        // Messages 0 to 2 show at steps 0 to 2, message 3 when the eighth goal is scored, and
        // message 4 at step 5.
        allRegionsTutorialText[0] = "This level is all about moving between the [00ff29]Liquid[-], [00ff29]Vapor Dome (2-Phase)[-], [00ff29]Super Heated Vapor[-], and [00ff29]Super Critical[-] regions.";
        
        allRegionsTutorialText[1] = "Use the [00ff29]varying energy ranges of each area[-] to your advantage.";

        allRegionsTutorialText[2] = "In this level you must score [00ff29]8 goals, 2 for each area[-]. Some goals are very far apart so you are given" +
            " [00ff29]10 moves for each goal[-].";

        allRegionsTutorialText[3] = "Congratulations! You've done it. You are now equipped to blow away high scores in the game.";
		
		allRegionsTutorialText[4] = "In level 9 you may now pay attention to the red colored distance readings. They mark the edge of the surface. [ff0000]Ignore them and you'll lose a turn.[-] HAVE FUN!";
	}

	/// <summary>
	/// The events are static and hold these delegates, so without these removals a destroyed
	/// manager would still be called on the next click, move or touch.
	/// </summary>
	private void OnDestroy() {
		Button_WorkClubSelect.buttonClick				-= EnergyRangeButtonClickEventHandler;
		Button_HeatClubSelect.buttonClick				-= EnergyRangeButtonClickEventHandler;
        Button_EnergyHit.buttonClick -= EnergySelectionButtonClickEventHandler;
		BallManager.MoveComplete							-= MoveCompletionEventHandler;
		EasyTouch.On_TouchUp								-= TouchToContinue;
		Button_TutorialPanelClick.tutorialPanelClick 			-= PanelTouchEvent;
	}
	
	// Update is called once per frame
	private void Update () {
        // Prevent any problems with updating statistics values
        if(globalVals.currentPosition == null) {
            return;
        }
        
		// Determine what text gets displayed as stats based on currentState
		if(currentState == TUTORIAL_STATE.CONSTRAINT    ||
            currentState == TUTORIAL_STATE.FREEPLAY     ||    
            currentState == TUTORIAL_STATE.WORK_INTRO)
        {
			// For levels that only show T, P, and V show those values
			positionLabel.text = 	Mathf.Round((float)globalVals.currentPosition.P * 10.0f)   / 10.0f + " kPa\n" +
									Mathf.Round((float)globalVals.currentPosition.V * 100.00f) / 100.00f + " m3/kg\n" +
									Mathf.Round((float)globalVals.currentPosition.T * 10.0f)   / 10.0f + " C\n";
			
		} else if(	currentState == TUTORIAL_STATE.ALLCONSTRAINT    ||
                    currentState == TUTORIAL_STATE.SUPER_HEATED      ||
                    currentState == TUTORIAL_STATE.SUPER_CRITICAL    ||
                    currentState == TUTORIAL_STATE.ALL_REGIONS       ||
                    // Level 9's play keeps level 8's panel
                    currentState == TUTORIAL_STATE.NOT_IN_TUTORIAL)
        {
			// For levels that show all values show all values
			positionLabel.text = 	Mathf.Round((float)globalVals.currentPosition.P * 10.0f)   / 10.0f  + " kPa\n" +
									Mathf.Round((float)globalVals.currentPosition.V * 100.00f) / 100.00f + " m3/kg\n" +
									Mathf.Round((float)globalVals.currentPosition.T * 10.0f)   / 10.0f  + " C\n" +
									Mathf.Round((float)globalVals.currentPosition.S * 10.0f)   / 10.0f  + " kJ/kg-C\n" +
									Mathf.Round((float)globalVals.currentPosition.U * 10.0f)   / 10.0f  + " kJ/kg";
		}
		
        // Don't update the rest of the UI if the player isn't in the tutorial
		if(currentState == TUTORIAL_STATE.NOT_IN_TUTORIAL) {
			return;
		}
		
		// Display bonus as number of possible moves, this is the best they could have done
		bonusStaticLabel.text = "Moves: ";
		// Integer division gives the per-goal budget. Level 2 has 12 / 6 = 2, so after one move of
		// a goal the label reads 2 - 1 = 1. Level 8 has 80 / 8 = 10. Level 1 never increments
		// moves, so its label stays at 3 / 3 - 0 = 1.
		bonusLabel.text = ((minimumNumberMoves / numberGoals) - moves).ToString();
		
		// Display score as total score from all levels
		scoreLabel.text = "Score:\n" + totalScore;
		
		// Display level information for player
		currentLevelLabel.text = "Level " + (currentState == TUTORIAL_STATE.MOVING                  ? "1" :
                                             currentState == TUTORIAL_STATE.CONSTRAINT              ? "2" :
                                             currentState == TUTORIAL_STATE.FREEPLAY                ? "3" : 
                                             currentState == TUTORIAL_STATE.WORK_INTRO              ? "4" : 
                                             currentState == TUTORIAL_STATE.ALLCONSTRAINT           ? "5" : 
                                             currentState == TUTORIAL_STATE.SUPER_HEATED         ? "6" : 
                                             currentState == TUTORIAL_STATE.SUPER_CRITICAL           ? "7" :
                                             currentState == TUTORIAL_STATE.ALL_REGIONS          ? "8" : "UNKNOWN");
	}
	
	/// <summary>
	/// Entry point for starting any level from level select. It resets the UI, waits a second,
	/// reads LevelSelectionManager.levelToLoad, runs that level's first step, then shows the goal
	/// and records the ball's thermo position.
	/// </summary>
	public IEnumerator BeginTutorialFromCoroutine() {
		if(LevelSelectionManager.levelToLoad == TUTORIAL_STATE.MOVING) {
			// Level 1 uses the centred panel clip and the others use the corner clip. Each level's
			// step 0 plays the same clip again, and the shared direction flag makes the two calls
			// play in opposite directions.
			AnimateFeedbackBox(0);
		} else {
			AnimateFeedbackBox(1);
		}
		
		// Starts from a blank screen; the level's steps then reveal only the cameras and buttons
		// that level teaches.
		ClearArrows();
		ClearButtons();
		ClearCameras();
		
		// Tells BallManager that tutorial rules apply. LevelNinePlay sets it back to
		// 0 when the tutorial ends.
		GameObject.Find("Globals").GetComponent<BallManager>().inTutorial = 1;
		
		// State is set only after this pause, so a touch during it finds NOT_IN_TUTORIAL and
		// TouchToContinue starts nothing.
		yield return new WaitForSeconds(1f);
		
		feedbackCam.enabled = true;
		// Set before the switch so that the entry methods and Update already see the chosen level.
		currentState = LevelSelectionManager.levelToLoad;
        // PlayerPrefs.GetInt returns 0 when "Score" has never been saved.
        totalScore = PlayerPrefs.GetInt("Score");
        
		// Any other value, such as NO_LEVEL_SELECTED or NOT_IN_TUTORIAL, starts no level, but the
		// goal is still activated below.
		switch(currentState) {
		case TUTORIAL_STATE.MOVING:
			MovingTutorial();
			break;
		case TUTORIAL_STATE.CONSTRAINT:
			ConstraintTutorial();
			break;
        case TUTORIAL_STATE.ALLCONSTRAINT:
            AllConstraintsTutorial();
            break;
		case TUTORIAL_STATE.FREEPLAY:
			FreePlayTutorial();
			break;
		case TUTORIAL_STATE.WORK_INTRO:
			WorkIntroTutorial();
			break;
        case TUTORIAL_STATE.SUPER_HEATED:
            SuperHeatedTutorial();
            break;
        case TUTORIAL_STATE.SUPER_CRITICAL:
            SuperCriticalTutorial();
            break;
        case TUTORIAL_STATE.ALL_REGIONS:
            AllRegionsTutorial();
            break;
        // Level 9, unlocked by level 8: the play that level 8's end leaves
        case TUTORIAL_STATE.ALL_REGIONS + 1:
            currentState = TUTORIAL_STATE.NOT_IN_TUTORIAL;
            LevelNinePlay();
            break;
		}
		
		// Runs after the level's first step, which has run up to its first yield, so the goal
		// already sits where that step placed it.
		endPoint.SetActive(true);
		
		// Converts the ball's world position into thermo coordinates so Update can fill the
		// position panel.
		globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position,
			graphManager.tpvOrigin.transform.position);
	}
	
	/// <summary>
	/// Only this entry fills in its state when none is set. Unlike the other entries it does not
	/// recompute currentPosition, because level 1 relies on Update's early return and other callers
	/// for that.
	/// </summary>
	public void MovingTutorial() {
		if(currentState == TUTORIAL_STATE.NOT_IN_TUTORIAL) {
			currentState = TUTORIAL_STATE.MOVING;
		}
		StartCoroutine(MovingTutorialCoroutine());
	}
	
	/// <summary>
	/// StartCoroutine runs the step until its first yield before returning, so a ball placement
	/// made before that yield (as in step 0) is already reflected in the position recomputed here.
	/// </summary>
	public void ConstraintTutorial() {
		StartCoroutine(ConstraintTutorialCoroutine());
		
		globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position,
			graphManager.tpvOrigin.transform.position);
	}
	
	public void FreePlayTutorial() {
		StartCoroutine(FreePlayTutorialCoroutine());
		
		globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position,
			graphManager.tpvOrigin.transform.position);
	}
	
	public void WorkIntroTutorial() {
		StartCoroutine(WorkIntroTutorialCoroutine());
		
		globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position,
			graphManager.tpvOrigin.transform.position);
	}
	
	public void AllConstraintsTutorial() {
		StartCoroutine(AllConstraintsTutorialCoroutine());
		
		globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position,
			graphManager.tpvOrigin.transform.position);
	}
    
    public void SuperHeatedTutorial() {
        StartCoroutine(SuperHeatedTutorialCoroutine());
		
		globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position,
			graphManager.tpvOrigin.transform.position);
    }
    
    public void SuperCriticalTutorial() {
        StartCoroutine(SuperCriticalTutorialCoroutine());
        
        globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position,
			graphManager.tpvOrigin.transform.position);
    }
    
    public void AllRegionsTutorial() {
        StartCoroutine(AllRegionsTutorialCoroutine());
        
        globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position,
			graphManager.tpvOrigin.transform.position);
    }
	
	#region Level Initialization
	/// <summary>
	/// Level 1, a 15-step script. Steps 0 to 7 are touch-driven introductions, steps 8 to 10 wait
	/// on energy buttons, step 11 follows the guided move, step 13 sets up free play, and step 14
	/// handles each goal hit. After the third goal it rolls into the complete screen and level 2.
	/// </summary>
	public IEnumerator MovingTutorialCoroutine() {
        // Set on every step, not only the first. The final branch sets it again just before
        // starting the complete screen.
        levelComplete.completeStarted = true;
        
		#region InitializeLevelValues
		// totalNumberMoves starts at -1 here, so the guided move that completes at step 11 brings
		// it to 0 before the three goal attempts.
		if(subState == -1) {
			subState = 0;
			numberGoals = 3;
			numberLevels = 8;
			minimumNumberMoves = 3;
			totalNumberMoves = -1;
		}
        #endregion
		
        #region Start Animations for level
        // Makes step 1 run twice to show texts 1 and 2. Trace: after step 1, subState is 2 and
        // textCount is 2, so the guard drops back to step 1 and shows text[2]; the counters then
        // become 2 and 3, and the next call runs step 2 with text[3].
        if(subState == 2 && textCount < 3) {
            subState = 1;
        }
		switch(subState) {
		// Waits 2.5 s before showing the panel, so the first text appears only after that pause.
		case 0:
			feedBackHeader.text = "Welcome";
			// Marks the free camera as inside a tutorial menu for the introduction. Later levels
			// clear this flag when play begins.
			EasyTouch_FreeCam.inTutorialMenu = true;
			allowTouch = false;
			yield return new WaitForSeconds(2.5f);
			feedbackCam.enabled = true;
			feedBackLabel.text = movingTutorialText[0];
			axisCam.enabled = true;
			AnimateFeedbackBox(0);
			allowTouch = true;
			break;
		case 1:
			feedBackLabel.text = movingTutorialText[textCount];
			break;
		// Touch stays off for the whole 3 s flight, so a tap cannot start step 3 while the camera
		// is still moving to the ball.
		case 2:
			allowTouch = false;
			camPath = new Vector3[2];
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 0.5f, 0f);
			camPath[0] = Camera.main.transform.position;
			camPath[1] = gameBall.transform.localPosition + new Vector3(0f, 2f, -2f);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3f,
					"easetype", 	iTween.EaseType.linear));
			feedbackCam.enabled = false;
			axisCam.enabled = true;
			yield return new WaitForSeconds(3f);
			allowTouch = true;
			feedbackCam.enabled = true;
			feedBackLabel.text = movingTutorialText[textCount];
			leftDownArrow.SetActive(true);
			leftDownArrow.animation.PlayQueued("LeftDownArrowAnimation");
			break;
		// Flies past the goal through two waypoints offset from it and shows the goal before the
		// flight.
		case 3:
			allowTouch = false;
			camPath = new Vector3[3];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = endPoint.transform.localPosition + new Vector3(-5f, 1f, 0f);
			camPath[2] = endPoint.transform.localPosition + new Vector3(-1f, 1f, -4f);
			lookTarget.transform.position = endPoint.transform.position;
			lookTarget.transform.eulerAngles = endPoint.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 1f, 0f);
			endPoint.SetActive(true);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		2f,
					"easetype", 	iTween.EaseType.easeInOutCubic));
			feedbackCam.enabled = false;
			yield return new WaitForSeconds(2f);
			allowTouch = true;
			feedbackCam.enabled = true;
			feedBackLabel.text = movingTutorialText[textCount];
			leftDownArrow.SetActive(true);
			leftDownArrow.animation.PlayQueued("LeftDownArrowAnimation");
			break;
		// Puts the ball at the level's start point, then closes and reopens the panel around the
		// header change, with touch off for the full 3 s.
		case 4:
			gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1f, 0.02f), 
				graphManager.tpvOrigin.transform.position);
			ClearArrows();
			allowTouch = false;
			AnimateFeedbackBox(0);
			feedBackHeader.text = "Level 1: Movement";
			feedBackLabel.text = movingTutorialText[textCount];
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 1.5f, -1.25f);
			camPath = new Vector3[2];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = gameBall.transform.localPosition + new Vector3(-2.75f, 2f, -0.75f);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(1.5f);
			// Placed 1.5 s into the flight. The start record below then pairs the ball's current
			// thermo point with this goal.
			globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(20f, 0.02f),
				graphManager.tpvOrigin.transform.position);
			// The start record is read from constraintManager.current_ball, not gameBall, and is
			// kept in levelStart so the end record can reuse its goal.
			DataCollection.StartUnit(levelStart = new ADALevelStart("Level 1 Start", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				ThermoMath.RealPointToThermoPoint(endPoint.transform.position, 
				graphManager.tpvOrigin.transform.position)));
			yield return new WaitForSeconds(1.5f);
			AnimateFeedbackBox(1);
			allowTouch = true;
			break;
		case 5:
			feedBackLabel.text = movingTutorialText[textCount];
			break;
		// Draws only the constant-volume line, selects and lights it as element 0, and hides the
		// marker lines, which levels 1 and 2 keep off.
		case 6:
			feedBackLabel.text = movingTutorialText[textCount];
			constraintManager.DrawSingleConstraint("V");
			globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			leftDownArrow.SetActive(true);
			leftDownArrow.animation.PlayQueued("LeftDownArrowAnimation");
			break;
		// Moves the camera behind the ball facing the goal. It then reveals only the medium heat
		// button, whose click (EnergyRangeButtonClickEventHandler) is what runs step 8; touches
		// cannot, because TouchToContinue skips step 8.
		case 7: 
			ClearArrows();
			feedBackLabel.text = movingTutorialText[textCount];
			lookTarget.transform.position = gameBall.transform.position;
			camPath = new Vector3[2];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = LookThroughBallToEndPoint(gameBall.transform.position);
			allowTouch = false;
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		1.5f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(1.5f);
			allowTouch = true;
			hintLabel.text = "Press the energy magnitude button to continue";
			heatclubCam.enabled = true;
			heatclubCamUI.enabled = true;
			mediumHeatButton.SetActive(true);
			longLeftDownArrow.SetActive(true);
			longLeftDownArrow.animation.PlayQueued("LongLeftDownArrowAnimation");
			break;
		// Turns on the energy selection button. Its first press runs step 9 and its second runs
		// step 10 through EnergySelectionButtonClickEventHandler.
		case 8: 
			ClearArrows();
			hintLabel.text = "Press the \"Add Energy\" button to continue";
			hitCam.enabled = true;
			hitCamUI.enabled = true;
            EnergySelectionButton.SetActive(true);
			feedBackLabel.text  = movingTutorialText[textCount];
			downRightArrow.SetActive(true);
			downRightArrow.animation.PlayQueued("DownRightArrowAnimation");
			break;
		case 9: 
			feedBackLabel.text = movingTutorialText[textCount];
			hintLabel.text = "Press the \"Select Energy\" button to continue";
			break;
		// Shows no new text, so textCount is held back to let step 11 read text[11]. Touch is off
		// until the move launched here completes and the handler runs step 11.
		case 10: 
			ClearArrows();
			feedbackCam.enabled = false;
			hintLabel.text = "Press anywhere to continue";
			allowTouch = false;
			textCount--;
			break;
		// Reached only from the move handler with subState 11.
		case 11: 
			feedBackLabel.text = movingTutorialText[textCount];
			feedbackCam.enabled = allowTouch = true;
			// The buttons remain visible, but their UICameras are off until step 13 turns the hit
			// and heat ones back on.
			hitCamUI.enabled = workclubCamUI.enabled = heatclubCamUI.enabled = false;
			break;
		case 12: 
			feedBackLabel.text = movingTutorialText[textCount];
			break;
		// Sets up free play: the trail is cut before the ball is teleported back to the start, and
		// that point becomes ballStartPosition for the hover messages.
		case 13: 
			ballManager.ballTrail.time = -1f;
			gameBall.transform.position = ballStartPosition = 
                ThermoMath.ThermoPointToRealPoint(new Vector2(1f, 0.02f), graphManager.tpvOrigin.transform.position);
			lookTarget.transform.position = gameBall.transform.position;
			camPath = new Vector3[2];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = LookThroughBallToEndPoint (gameBall.transform.position);
			allowTouch = false;
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		1.5f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(1.5f);
			allowTouch = true;
			AnimateFeedbackBox(1);
			hitCamUI.enabled = heatclubCamUI.enabled = true;
			mediumHeatButton.SetActive(true);
            // Marks the medium heat button inactive and clears the selected club, so no magnitude
            // is preselected for the first goal.
            mediumHeatButton.GetComponent<Button_HeatClubSelect>().isActive = false;
			globalVals.selectedClub = string.Empty;
			constraintManager.DrawSingleConstraint("V");
			globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			// Resets counters at the start of play, because the guided move at step 11 did not
			// count as a goal.
			goalsScored = 0;
			moves = 0;
			break;
		// Reached from the move handler after a hit. Goals 1 and 2 place the next goal and set
		// subState to 13, which the increment below turns back into 14. The textCount decrement
		// cancels that increment, so goals keep looping here.
		case 14:
			goalsScored++;
			if(goalsScored == 1) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(25f, 0.015f),
					graphManager.tpvOrigin.transform.position);
				textCount -= 1;
				subState = 13;
			} else if(goalsScored == 2) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(10f, 0.045f),
					graphManager.tpvOrigin.transform.position);
				textCount -= 1;
				subState = 13;
			} else {
				hitCamUI.enabled = heatclubCamUI.enabled = false;
				textCount--;
				allowTouch = false;
				ClearArrows();
				ClearCameras();
				ClearButtons();
				feedbackCam.enabled = true;
				ballManager.ballTrail.time = -1f;
				camPath = new Vector3[2];
				camPath[0] = Camera.main.transform.position;
				camPath[1] = new Vector3(-45f, 25f, -30f);
				lookTarget.transform.position = graphManager.tpvOrigin.transform.position;
				iTween.MoveTo(Camera.main.gameObject, 
					iTween.Hash(
						"path", 		camPath, 
						"looktarget", 	lookTarget.transform,
						"time", 		4f,
						"easetype", 	iTween.EaseType.easeInOutCubic));
				// Set now, before the 3 s wait. The move handler checks this state right after
				// this step returns to know the level ended.
				currentState = TUTORIAL_STATE.CONSTRAINT;
			}
			break;
		}
        #endregion

        #region Prepare to go to next level
        subState++;
		textCount++;
		
		// Only the third goal's pass reaches 15. subState and textCount are reset before the wait,
		// so the next level starts from its initialization block.
		if(subState == 15) {
			subState = -1;
			textCount = 0;
			
			// Keeps the score from before the screen, so the loop below shows base + finalScore
			// rather than adding finalScore repeatedly.
			previousTotalScore = totalScore;
			
			yield return new WaitForSeconds(3f);
			
			// Set before starting the screen, so the wait loop cannot see a stale false and end at
			// once.
			levelComplete.completeStarted = true;
			StartCoroutine(levelComplete.StartCompleteScreen(totalNumberMoves, minimumNumberMoves, numberGoals, numberLevels));
			
			// Polls once per fixed step until the complete screen clears the flag.
			while(levelComplete.completeStarted) {
				totalScore = previousTotalScore + levelComplete.finalScore;
				
				yield return new WaitForFixedUpdate();
			}
			
			// Closes the level's record using the goal stored in its start record.
			DataCollection.EndUnit(new ADALevelEnd("Level 1 End", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				levelStart.goal_point, true));
			
			// Level 2 begins right after the screen; its entry also recomputes currentPosition.
			ConstraintTutorial();
		}
        #endregion
	}
	
	/// <summary>
	/// Level 2, a 13-step script. Steps 0 to 6 introduce the T and P lines and the position panel,
	/// step 7 sets up a first round of three goals handled at step 8, steps 9 and 10 add heat
	/// magnitudes, and steps 11 and 12 play a second round of three goals.
	/// </summary>
	public IEnumerator ConstraintTutorialCoroutine() {
        #region Initialize Level Properties
        // Six goals over two rounds with 12 minimum moves, which gives 2 moves per goal in the
        // label. That matches the move handler's failure threshold of 2.
        if(subState == -1) {
			subState = 0;
			totalNumberMoves = 0;
            numberGoals = 6;
			minimumNumberMoves = 12;
        }
        #endregion
        
        #region Display Level Introduction
        switch(subState) {
        // Places the ball and the first goal, opens the record, draws and lights the V line, and
        // flies the camera to the ball. Touch turns on after the 3 s wait.
        case 0:
            gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1f, 0.02f), 
				graphManager.tpvOrigin.transform.position);
            globalVals.previousGameEndPoint = endPoint.transform.position = 
                ThermoMath.ThermoPointToRealPoint(new Vector2(15f, 0.5f), 
				graphManager.tpvOrigin.transform.position);
            DataCollection.StartUnit(levelStart = new ADALevelStart("Level 2 Start", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				ThermoMath.RealPointToThermoPoint(endPoint.transform.position, 
				graphManager.tpvOrigin.transform.position)));
            axisCam.enabled = true;
            feedBackHeader.text = "Level 2: Constraints";
			AnimateFeedbackBox(1);
            feedBackLabel.text = constraintTutorialText[textCount];
            constraintManager.DrawSingleConstraint("V");
			globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 1.5f, -1.25f);
			camPath = new Vector3[2];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = gameBall.transform.localPosition + new Vector3(-2.75f, 2f, -0.75f);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(3f);
            allowTouch = true;
            feedbackCam.enabled = true;
            break;
        // Runs three phases in one call with touch off for about 7 s: a flight along the T line, a
        // flight back along the P line to the ball, and finally all three lines drawn. textCount
        // is advanced inside, so one call shows texts 1 to 3.
        case 1:
			allowTouch = false;
            feedBackLabel.text = constraintTutorialText[textCount];
            constraintManager.ClearConstraints();
			constraintManager.DrawSingleConstraint("T");
			globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			camPath = new Vector3[3];
			// Waypoints sit 2.5 units above the line's first, middle and last points; a line of
			// 101 points uses index 101 / 2 = 50 as its middle.
			camPath[0] = globalVals.selectedConstraint.points[0] + new Vector3(0f, 2.5f, 0f);
			camPath[1] = globalVals.selectedConstraint.points[globalVals.selectedConstraint.points.Length / 2] + new Vector3(0f, 2.5f, 0f);
			camPath[2] = globalVals.selectedConstraint.points[globalVals.selectedConstraint.points.Length - 1] + new Vector3(0f, 2.5f, 0f);
			// Looks at the line's last point itself, by removing the same 2.5 unit lift.
			lookTarget.transform.position = camPath[camPath.Length - 1] - new Vector3(0f, 2.5f, 0f);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3.5f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(3.5f);
			textCount++;
			feedBackLabel.text = constraintTutorialText[textCount];
			constraintManager.ClearConstraints();
			constraintManager.DrawSingleConstraint("P");
			globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			camPath = new Vector3[3];
			camPath[0] = globalVals.selectedConstraint.points[globalVals.selectedConstraint.points.Length - 1] 
                + new Vector3(0f, 2.5f, 0f);
			camPath[1] = globalVals.selectedConstraint.points[globalVals.selectedConstraint.points.Length / 2] 
                + new Vector3(0f, 2.5f, 0f);
			camPath[2] = gameBall.transform.position + new Vector3(-2.75f, 2f, -0.75f);
			lookTarget.transform.position = gameBall.transform.position;
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3.5f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(3.5f);
			constraintManager.ClearConstraints();
			constraintManager.DrawSingleConstraint("P");
			constraintManager.DrawSingleConstraint("T");
			constraintManager.DrawSingleConstraint("V");
			// Index 0 is the "+" line of the letter drawn last, here V.
			globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			textCount++;
			feedBackLabel.text = constraintTutorialText[textCount];
			allowTouch = true;
			break;
		// Turns touch off and clears both free camera flags, so the player can drag the camera.
		// Only PanelTouchEvent re-enables touch at step 3, so a plain tap cannot skip past this
		// point.
		case 2:
			hintLabel.text = "Press in this box to continue";
			feedBackLabel.text = constraintTutorialText[textCount];
			allowTouch = EasyTouch_FreeCam.inMenu = EasyTouch_FreeCam.inTutorialMenu = false;
			break;
		// Shows the position panel and the T, P and V buttons but not their UI camera, so they are
		// visible but not pressable yet.
		case 3: 
			feedBackLabel.text = constraintTutorialText[textCount];
            hintLabel.text = "Press anywhere to continue";
			statsHudCam.enabled = true;
			TemperatureButton.SetActive(true);
			PressureButton.SetActive(true);
			VolumeButton.SetActive(true);
			longLeftArrow.SetActive(true);
			longLeftArrow.animation.PlayQueued("LongLeftArrowAnimation");
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = true;
			break;
		case 4: 
			feedBackLabel.text = constraintTutorialText[textCount];
			break;
		// Enables the panel's UI camera so the constraint names can be pressed. Touch is off again
		// until PanelTouchEvent sees step 6.
		case 5: 
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
			ClearArrows();
			statsHudCamUI.enabled = true;
			feedBackLabel.text = constraintTutorialText[textCount];
			hintLabel.text = "Press in this box to continue";
			break;
		case 6: 
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = true;
			statsHudCamUI.enabled = false;
			feedBackLabel.text = constraintTutorialText[textCount];
			hintLabel.text = "Press anywhere to continue";
			break;
		// First play round. ballStartPosition is the ball's current spot, and the camera is placed
		// behind it facing the goal.
		case 7: 
			AnimateFeedbackBox(1);
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
			statsHudCamUI.enabled = heatclubCamUI.enabled = hitCamUI.enabled = true;
			heatclubCam.enabled = hitCam.enabled = true;
            EnergySelectionButton.SetActive(true);
			mediumHeatButton.SetActive(true);
			goalsScored = 0;
			ballStartPosition = gameBall.transform.position;
			EndMoveRepositionCamera();
			break;
		// Goals 1 and 2 place the next goal and rewind to step 7, which re-runs the set-up and
		// camera move. The third goal does not rewind, so the next touch runs step 9.
		case 8:
			goalsScored++;
			if(goalsScored == 1) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.01f, 0.75f),
					graphManager.tpvOrigin.transform.position);
				subState = 7;
				textCount -= 1;
			} else if(goalsScored == 2) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(10f, 5f),
					graphManager.tpvOrigin.transform.position);
				subState = 7;
				textCount -= 1;
			} else if(goalsScored == 3) {
				textCount--;
				AnimateFeedbackBox(1);
				allowTouch = EasyTouch_FreeCam.inTutorialMenu = true;
				heatclubCamUI.enabled = hitCamUI.enabled = statsHudCamUI.enabled = false;
				goalsScored = 0;
				moves = 0;
				feedBackLabel.text = constraintTutorialText[textCount];
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(50f, 0.001f),
					graphManager.tpvOrigin.transform.position);
			}
			break;
		case 9:
			feedBackLabel.text = constraintTutorialText[textCount];
			break;
		case 10:
			feedBackLabel.text = constraintTutorialText[textCount];
			smallHeatButton.SetActive(true);
			largeHeatButton.SetActive(true);
			longLeftDownArrow.SetActive(true);
			longLeftDownArrow.animation.PlayQueued("LongLeftDownArrowAnimation");
			break;
		// Second round. ballStartPosition was already set by the move handler to the goal just
		// reached, so it is not set here.
		case 11: 
			AnimateFeedbackBox(1);
			ClearArrows();
			heatclubCamUI.enabled = hitCamUI.enabled = statsHudCamUI.enabled = true;
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
			EndMoveRepositionCamera();
			break;
		// Same loop as step 8, rewinding to step 11 for goals 1 and 2. The third goal ends the
		// level.
		case 12:
			goalsScored++;
			if(goalsScored == 1) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(50f, 10f),
					graphManager.tpvOrigin.transform.position);
				subState = 11;
				textCount -= 1;
			} else if(goalsScored == 2) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(75f, 2f),
					graphManager.tpvOrigin.transform.position);
				subState = 11;
				textCount -= 1;
			} else if(goalsScored == 3) {
				textCount--;
				allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
				heatclubCamUI.enabled = hitCamUI.enabled = statsHudCamUI.enabled = false;
				goalsScored = 0;
				moves = 0;
				// The goal is parked at an overview point until level 3 places its own.
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.0031f),
					graphManager.tpvOrigin.transform.position);
				ClearArrows();
				ClearCameras();
				ClearButtons();
				feedbackCam.enabled = true;
				ballManager.ballTrail.time = -1f;
				camPath = new Vector3[2];
				camPath[0] = Camera.main.transform.position;
				camPath[1] = new Vector3(-45f, 25f, -30f);
				lookTarget.transform.position = graphManager.tpvOrigin.transform.position;
				iTween.MoveTo(Camera.main.gameObject, 
					iTween.Hash(
						"path", 		camPath, 
						"looktarget", 	lookTarget.transform,
						"time", 		4f,
						"easetype", 	iTween.EaseType.easeInOutCubic));
				currentState = TUTORIAL_STATE.FREEPLAY;
			}
			break;
		}
        #endregion
        
        #region Prepare For Next Level
        subState++;
		textCount++;
		
		// Reached only after the third goal of round two.
		if(subState == 13) {
			subState = -1;
			textCount = 0;
			
			previousTotalScore = totalScore;
			
			yield return new WaitForSeconds(3f);
			
			levelComplete.completeStarted = true;
			StartCoroutine(levelComplete.StartCompleteScreen(totalNumberMoves, minimumNumberMoves, numberGoals, numberLevels));
			
			while(levelComplete.completeStarted) {
				totalScore = previousTotalScore + levelComplete.finalScore;
				
				yield return new WaitForFixedUpdate();
			}
			
			DataCollection.EndUnit(new ADALevelEnd("Level 2 End", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				levelStart.goal_point, true));
			
			FreePlayTutorial();
		}
        #endregion
	}
	
	/// <summary>
	/// Level 3, a 6-step script: message steps 0 to 3 (step 2 turns the marker lines and marker
	/// cameras on), play set-up at step 4, and a goal loop at step 5.
	/// </summary>
	public IEnumerator FreePlayTutorialCoroutine() {
		#region Initialize Level Properties
		// Nine minimum moves over three goals gives 3 moves per goal, matching the handler's
		// failure threshold of 3 for this level.
		if(subState == -1) {
			subState = 0;
			totalNumberMoves = 0;
			minimumNumberMoves = 9;
            numberGoals = 3;
		}
        #endregion
		
		switch(subState) {
        case 0:
            gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1f, 0.02f), 
				graphManager.tpvOrigin.transform.position);
            globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(300f, 0.0031f), 
				graphManager.tpvOrigin.transform.position);
            DataCollection.StartUnit(levelStart = new ADALevelStart("Level 3 Start", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				ThermoMath.RealPointToThermoPoint(endPoint.transform.position, 
				graphManager.tpvOrigin.transform.position)));
			EasyTouch_FreeCam.inTutorialMenu = true;
			AnimateFeedbackBox(1);
            axisCam.enabled = true;
			feedBackHeader.text = "Level 3: Magnitudes";
            feedBackLabel.text = freeplayTutorialText[textCount];
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 1.5f, -1.25f);
			camPath = new Vector3[2];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = gameBall.transform.localPosition + new Vector3(-4f, 2f, -0.75f);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(3f);
			allowTouch = true;
            feedbackCam.enabled = true;
            break;
		case 1:
			feedBackLabel.text = freeplayTutorialText[textCount];
            break;
        // Writes into the camPath array allocated at step 0, so this step requires that step 0 ran
        // first and allocated at least two slots.
        case 2:
			distanceMarkerCam.enabled = true;
			surfaceMarkerCam.enabled = true;
            constraintManager.ClearConstraints();
            constraintManager.DrawSingleConstraint("V");
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            // Marker lines are shown only after the V line is selected, so they are drawn for that
            // line.
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().AppearMarkerLines();
            globalVals.selectedConstraint.Glow();
            feedBackLabel.text = freeplayTutorialText[textCount];
            lookTarget.transform.position = gameBall.transform.position;
            lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
            lookTarget.transform.position += new Vector3(1f, 5f, -1.25f);
            camPath[0] = Camera.main.transform.position;
            camPath[1] = Camera.main.transform.position + new Vector3(-12f, 6f, -1f);
            iTween.MoveTo(Camera.main.gameObject, 
                iTween.Hash(
                    "path",         camPath, 
                    "looktarget",   lookTarget.transform,
                    "time",         3f,
                    "easetype",     iTween.EaseType.linear));
            allowTouch = false;
            yield return new WaitForSeconds(3f);
            allowTouch = true;
            break;
        case 3:
            feedBackLabel.text = freeplayTutorialText[textCount];
            break;
        // Turns on every control taught so far. Unlike level 2, the UI cameras are enabled here at
        // once.
        case 4:
			AnimateFeedbackBox(1);
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
			constraintManager.ClearConstraints();
            constraintManager.DrawSingleConstraint("V");
            constraintManager.DrawSingleConstraint("T");
            constraintManager.DrawSingleConstraint("P");
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			statsHudCam.enabled = statsHudCamUI.enabled = true;
			heatclubCam.enabled = heatclubCamUI.enabled = true;
			hitCam.enabled = hitCamUI.enabled = true;
            EnergySelectionButton.SetActive(true);
			smallHeatButton.SetActive(true);
			mediumHeatButton.SetActive(true);
			largeHeatButton.SetActive(true);
			TemperatureButton.SetActive(true);
			PressureButton.SetActive(true);
			VolumeButton.SetActive(true);
			goalsScored = 0;
			moves = 0;
			ballStartPosition = gameBall.transform.position;
			EndMoveRepositionCamera();
            break;
		// Same rewind pattern as level 2: goals 1 and 2 go back to step 4, and the third goal
		// hides the marker lines and ends the level.
		case 5:
			goalsScored++;
			if(goalsScored == 1) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.01f, 0.5f),
					graphManager.tpvOrigin.transform.position);
				subState = 4;
				textCount -= 1;
			} else if(goalsScored == 2) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.5f, 0.002f),
					graphManager.tpvOrigin.transform.position);
				subState = 4;
				textCount -= 1;
			} else if(goalsScored == 3) {
				textCount--;
				allowTouch = false;
				heatclubCamUI.enabled = hitCamUI.enabled = statsHudCamUI.enabled = false;
				goalsScored = 0;
				moves = 0;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.0031f),
					graphManager.tpvOrigin.transform.position);
				ClearArrows();
				ClearCameras();
				ClearButtons();
				GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
				feedbackCam.enabled = true;
				ballManager.ballTrail.time = -1f;
				camPath = new Vector3[2];
				camPath[0] = Camera.main.transform.position;
				camPath[1] = new Vector3(-45f, 25f, -30f);
				lookTarget.transform.position = graphManager.tpvOrigin.transform.position;
				iTween.MoveTo(Camera.main.gameObject, 
					iTween.Hash(
						"path", 		camPath, 
						"looktarget", 	lookTarget.transform,
						"time", 		4f,
						"easetype", 	iTween.EaseType.linear));
				currentState = TUTORIAL_STATE.WORK_INTRO;
			}
			break;
		}
		
		subState++;
		textCount++;
		
		// Reached only from the third goal.
		if(subState == 6) {
			subState = -1;
			textCount = 0;
			
			previousTotalScore = totalScore;
			
			yield return new WaitForSeconds(3f);
			
			levelComplete.completeStarted = true;
			StartCoroutine(levelComplete.StartCompleteScreen(totalNumberMoves, minimumNumberMoves, numberGoals, numberLevels));
			
			while(levelComplete.completeStarted) {
				totalScore = previousTotalScore + levelComplete.finalScore;
				
				yield return new WaitForFixedUpdate();
			}
			// Keeps touch off after the complete screen, until level 4's first step turns it on
			// after its flight.
			allowTouch = false;
			
			DataCollection.EndUnit(new ADALevelEnd("Level 3 End", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				levelStart.goal_point, true));
			
			WorkIntroTutorial();
		}
	}
	
	/// <summary>
	/// Level 4, a 7-step script: intro steps 0 to 4 (step 3 adds the work magnitude buttons), play
	/// set-up at step 5, and goals at step 6.
	/// </summary>
	public IEnumerator WorkIntroTutorialCoroutine() {
        #region Initialize Level Properties
        // Nine moves over three goals gives 3 per goal, the handler's threshold for this level.
        if(subState == -1) {
			subState = 0;
			numberGoals = 3;
			totalNumberMoves = 0;
			minimumNumberMoves = 9;
		}		
		#endregion
        
        switch(subState) {
        // After the flight the heat and constraint buttons appear with their cameras, but their UI
        // cameras stay off until step 5, so they cannot be pressed during the intro texts.
        case 0:
            gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1f, 0.02f),
                graphManager.tpvOrigin.transform.position);
            globalVals.previousGameEndPoint = endPoint.transform.position = 
                ThermoMath.ThermoPointToRealPoint(new Vector2(50f, 10f), 
				graphManager.tpvOrigin.transform.position);
            DataCollection.StartUnit(levelStart = new ADALevelStart("Level 4 Start", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				ThermoMath.RealPointToThermoPoint(endPoint.transform.position, 
				graphManager.tpvOrigin.transform.position)));
            axisCam.enabled = true;
			feedBackHeader.text = "Level 4: Using Work";
			AnimateFeedbackBox(1);
			feedBackLabel.text = workTutorialText[textCount];
			constraintManager.ClearConstraints();
			constraintManager.DrawSingleConstraint("T");
            constraintManager.DrawSingleConstraint("V");
            constraintManager.DrawSingleConstraint("P");
			globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 1.5f, -1.25f);
			camPath = new Vector3[2];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = gameBall.transform.localPosition + new Vector3(-2.75f, 2f, -0.75f);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(3f);
			statsHudCam.enabled = true;
        	heatclubCam.enabled = true;
        	hitCam.enabled = true;
            EnergySelectionButton.SetActive(true);
        	smallHeatButton.SetActive(true);
			mediumHeatButton.SetActive(true);
			largeHeatButton.SetActive(true);
        	TemperatureButton.SetActive(true);
        	PressureButton.SetActive(true);
        	VolumeButton.SetActive(true);
			allowTouch = true;
            break;
        case 1:
			feedBackLabel.text = workTutorialText[textCount];
            break;
        case 2:
			feedBackLabel.text = workTutorialText[textCount];
            break;
        // Shows the three work buttons and points at them. Their UI camera is enabled only at step
        // 5.
        case 3: 
			feedBackLabel.text = workTutorialText[textCount];
			workclubCam.enabled = true;
			smallWorkButton.SetActive(true);
			mediumWorkButton.SetActive(true);
			largeWorkButton.SetActive(true);
			longLeftDownArrow.SetActive(true);
			longLeftDownArrow.animation.PlayQueued("LongLeftDownArrowAnimation");
            break;
		case 4: 
			feedBackLabel.text = workTutorialText[textCount];
			break;
        // Play set-up with marker lines and every heat, work, hit and stats UI camera enabled.
        case 5: 
			AnimateFeedbackBox(1);
			ClearArrows();
			allowTouch = false;
			distanceMarkerCam.enabled = true;
			surfaceMarkerCam.enabled = true;
			statsHudCam.enabled = true;
			statsHudCamUI.enabled = true;
        	heatclubCam.enabled = true;
			heatclubCamUI.enabled = true;
			workclubCam.enabled = true;
			workclubCamUI.enabled = true;
			hitCam.enabled = true;
			hitCamUI.enabled = true;
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().AppearMarkerLines();
			goalsScored = 0;
			moves = 0;
			ballStartPosition = gameBall.transform.position;
            EndMoveRepositionCamera();
            break;
		// Goals 1 and 2 rewind to step 5. The third goal ends the level and moves to
		// ALLCONSTRAINT.
		case 6: 
			goalsScored++;
			if(goalsScored == 1) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.01f, 0.0015f),
                    graphManager.tpvOrigin.transform.position);
				subState = 5;
				textCount -= 1;
			} else if(goalsScored == 2) {
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(50f, 5f),
                    graphManager.tpvOrigin.transform.position);
				subState = 5;
				textCount -= 1;
			} else if(goalsScored == 3) {
				textCount--;
				allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
				heatclubCamUI.enabled = hitCamUI.enabled = statsHudCamUI.enabled = false;
				goalsScored = 0;
				moves = 0;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.0031f),
					graphManager.tpvOrigin.transform.position);
				ClearArrows();
				ClearCameras();
				ClearButtons();
				feedbackCam.enabled = true;
				ballManager.ballTrail.time = -1f;
				camPath = new Vector3[2];
				camPath[0] = Camera.main.transform.position;
				camPath[1] = new Vector3(-45f, 25f, -30f);
				lookTarget.transform.position = graphManager.tpvOrigin.transform.position;
				iTween.MoveTo(Camera.main.gameObject, 
					iTween.Hash(
						"path", 		camPath, 
						"looktarget", 	lookTarget.transform,
						"time", 		4f,
						"easetype", 	iTween.EaseType.easeInOutCubic));
				currentState = TUTORIAL_STATE.ALLCONSTRAINT;
			}
			break;
		}
		
		subState++;
		textCount++;
		
		// Reached only from the third goal.
		if(subState == 7) {
			subState = -1;
			textCount = 0;
			
			previousTotalScore = totalScore;
			
			yield return new WaitForSeconds(3f);
			
			levelComplete.completeStarted = true;
			StartCoroutine(levelComplete.StartCompleteScreen(totalNumberMoves, minimumNumberMoves, numberGoals, numberLevels));
			
			while(levelComplete.completeStarted) {
				totalScore = previousTotalScore + levelComplete.finalScore;
				
				yield return new WaitForFixedUpdate();
			}
			
			DataCollection.EndUnit(new ADALevelEnd("Level 4 End", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				levelStart.goal_point, true));
			
			AllConstraintsTutorial();
		}
	}
	
	/// <summary>
	/// Level 5, a 4-step script: step 0 tours the S and U lines and then draws all lines, step 1 is
	/// the last message, step 2 sets up play with every control, and step 3 handles goals.
	/// </summary>
	public IEnumerator AllConstraintsTutorialCoroutine() {
        #region Initialize Values
        // Six minimum moves over three goals gives 2 per goal, matching the handler's threshold of
        // 2 for this level.
        if(subState == -1) {
			subState = 0;
			numberGoals = 3;
			totalNumberMoves = 0;
			minimumNumberMoves = 6;
		}
        #endregion
			
		switch(subState) {
        // Touch is off from the end of the first flight to the end of the tour, about 7 s more.
        case 0:
            gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1f, 0.02f), 
				graphManager.tpvOrigin.transform.position);
            globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(300f, 0.0031f), 
				graphManager.tpvOrigin.transform.position);
            DataCollection.StartUnit(levelStart = new ADALevelStart("Level 5 Start", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				ThermoMath.RealPointToThermoPoint(endPoint.transform.position, 
				graphManager.tpvOrigin.transform.position)));
			EasyTouch_FreeCam.inTutorialMenu = true;
            axisCam.enabled = true;
			feedBackHeader.text = "Level 5: New Constraints";
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 1.5f, -1.25f);
			camPath = new Vector3[2];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = gameBall.transform.localPosition + new Vector3(-2.75f, 2f, -0.75f);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path",         camPath, 
					"looktarget",   lookTarget.transform,
					"time",         3f,
					"easetype",     iTween.EaseType.linear));
			yield return new WaitForSeconds(3f);
			allowTouch = false;
			AnimateFeedbackBox(1);
            feedBackLabel.text = allConstraintsTutorialText[textCount];
            constraintManager.ClearConstraints();
            constraintManager.DrawSingleConstraint("S");
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            globalVals.selectedConstraint.Glow();
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
            camPath = new Vector3[4];
            // Element 1 is the other line drawn for "S". The tour starts at its far end, passes
            // its middle, then moves to the selected line's middle and end.
            Vector3[] negativeEnergyLine = (constraintManager.constraints[1] as Constraint_Line).points;
            camPath[0] = negativeEnergyLine[negativeEnergyLine.Length - 1] + new Vector3(-2.5f, 2.5f, 0f);
            camPath[1] = negativeEnergyLine[negativeEnergyLine.Length / 2] + new Vector3(0f, 2.5f, -2.5f);
            camPath[2] = globalVals.selectedConstraint.points[globalVals.selectedConstraint.points.Length / 2] 
                + new Vector3(0f, 2.5f, -2.5f);
            camPath[3] = globalVals.selectedConstraint.points[globalVals.selectedConstraint.points.Length - 1] 
                + new Vector3(-2.5f, 3.5f, 3f);
            lookTarget.transform.position = gameBall.transform.position;
            iTween.MoveTo(Camera.main.gameObject, 
                iTween.Hash(
                    "path",         camPath, 
                    "looktarget",   lookTarget.transform,
                    "time",         3.5f,
                    "easetype",     iTween.EaseType.linear));
            yield return new WaitForSeconds(3.5f);
            textCount++;
            feedBackLabel.text = allConstraintsTutorialText[textCount];
            constraintManager.ClearConstraints();
            constraintManager.DrawSingleConstraint("U");
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            globalVals.selectedConstraint.Glow();
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
            camPath = new Vector3[4];
            negativeEnergyLine = (constraintManager.constraints[1] as Constraint_Line).points;
            camPath[0] = negativeEnergyLine[negativeEnergyLine.Length - 1] + new Vector3(-2.5f, 3.5f, 3f);
            camPath[1] = negativeEnergyLine[negativeEnergyLine.Length / 2] + new Vector3(0f, 2.5f, -2.5f);
            camPath[2] = globalVals.selectedConstraint.points[globalVals.selectedConstraint.points.Length / 2] 
                + new Vector3(0f, 2.5f, -2.5f);
            camPath[3] = globalVals.selectedConstraint.points[globalVals.selectedConstraint.points.Length - 1] 
                + new Vector3(-2f, 2.5f, -2.5f);
            lookTarget.transform.position = gameBall.transform.position;
            iTween.MoveTo(Camera.main.gameObject, 
                iTween.Hash(
                    "path",         camPath, 
                    "looktarget",   lookTarget.transform,
                    "time",         3.5f,
                    "easetype",     iTween.EaseType.linear));
            yield return new WaitForSeconds(3.5f);
            constraintManager.ClearConstraints();
            // Replaces the single-letter lines with the full set, whose element 0 is then
            // selected.
            constraintManager.DrawConstraints();
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            globalVals.selectedConstraint.Glow();
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
            textCount++;
            feedBackLabel.text = allConstraintsTutorialText[textCount];
            allowTouch = true;
			break;
		case 1:
			feedBackLabel.text = allConstraintsTutorialText[textCount];
			break;
        // Turns on every camera and button, including the S and U constraint buttons, and starts
        // the first goal from the ball's current spot.
        case 2:
            AnimateFeedbackBox(1);
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
			constraintManager.ClearConstraints();
            constraintManager.DrawConstraints();
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().AppearMarkerLines();
            globalVals.selectedConstraint.Glow();
            distanceMarkerCam.enabled = true;
			surfaceMarkerCam.enabled = true;
            statsHudCam.enabled = true;
			statsHudCamUI.enabled = true;
        	heatclubCam.enabled = true;
			heatclubCamUI.enabled = true;
			workclubCam.enabled = true;
			workclubCamUI.enabled = true;
			hitCam.enabled = true;
			hitCamUI.enabled = true;
            EnergySelectionButton.SetActive(true);
			smallHeatButton.SetActive(true);
			mediumHeatButton.SetActive(true);
			largeHeatButton.SetActive(true);
			smallWorkButton.SetActive(true);
			mediumWorkButton.SetActive(true);
			largeWorkButton.SetActive(true);
			TemperatureButton.SetActive(true);
			PressureButton.SetActive(true);
			VolumeButton.SetActive(true);
			EntropyButton.SetActive(true);
			InternalEnergyButton.SetActive(true);
			goalsScored = 0;
			moves = 0;
			ballStartPosition = gameBall.transform.position;
			EndMoveRepositionCamera();
            break;
		// Each goal step first moves the ball onto the goal just reached, then places the next
		// goal, so play continues from where the player scored.
		case 3:
			goalsScored++;
			if(goalsScored == 1) {
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.01f, 3f),
                    graphManager.tpvOrigin.transform.position);
				subState = 2;
				textCount -= 1;
			} else if(goalsScored == 2) {
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.5f, 0.002f),
                    graphManager.tpvOrigin.transform.position);
				subState = 2;
				textCount -= 1;
			} else if(goalsScored == 3) {
				textCount--;
				allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
				hitCamUI.enabled = statsHudCamUI.enabled = false;
				goalsScored = 0;
				moves = 0;
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.001f),
					graphManager.tpvOrigin.transform.position);
				ClearArrows();
				ClearCameras();
				ClearButtons();
				// This and the later levels also clear the distance markers when the level ends.
				GameObject.Find("Globals").GetComponent<NeonLineRendering>().ClearDistanceMarkers();
				feedbackCam.enabled = true;
				ballManager.ballTrail.time = -1f;
				camPath = new Vector3[2];
				camPath[0] = Camera.main.transform.position;
				camPath[1] = new Vector3(-45f, 25f, -30f);
				lookTarget.transform.position = graphManager.tpvOrigin.transform.position;
				iTween.MoveTo(Camera.main.gameObject, 
					iTween.Hash(
						"path", 		camPath, 
						"looktarget", 	lookTarget.transform,
						"time", 		4f,
						"easetype", 	iTween.EaseType.easeInOutCubic));
				currentState = TUTORIAL_STATE.SUPER_HEATED;
			}
			break;
		}
		
		subState++;
		textCount++;
		
		// Reached only from the third goal.
		if(subState == 4) {
			subState = -1;
			textCount = 0;
			
			previousTotalScore = totalScore;
			
			yield return new WaitForSeconds(3f);
			
			levelComplete.completeStarted = true;
			StartCoroutine(levelComplete.StartCompleteScreen(totalNumberMoves, minimumNumberMoves, numberGoals, numberLevels));
			
			while(levelComplete.completeStarted) {
				totalScore = previousTotalScore + levelComplete.finalScore;
				
				yield return new WaitForFixedUpdate();
			}
			
			DataCollection.EndUnit(new ADALevelEnd("Level 5 End", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				levelStart.goal_point, true));
			
			SuperHeatedTutorial();
		}
	}
    
    /// <summary>
    /// Level 6, a 5-step script: step 0 places the ball and goal and tours the region, steps 1 and
    /// 2 are messages, step 3 sets up play, and step 4 handles goals.
    /// </summary>
    public IEnumerator SuperHeatedTutorialCoroutine() {
        #region Initialize Level Properties
        // Nine minimum moves over three goals gives 3 per goal, the handler's threshold here.
        if(subState == -1) {
            subState = 0;
            numberGoals = 3;
			totalNumberMoves = 0;
			minimumNumberMoves = 9;
        }
        #endregion
        
        switch(subState) {
        // Camera waypoints here are thermo points converted through the same origin and then
        // offset in world units.
        case 0:
            gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(50f, 5000f), 
				graphManager.tpvOrigin.transform.position);
            globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1000f, 1f), 
				graphManager.tpvOrigin.transform.position);
            DataCollection.StartUnit(levelStart = new ADALevelStart("Level 6 Start", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				ThermoMath.RealPointToThermoPoint(endPoint.transform.position, 
				graphManager.tpvOrigin.transform.position)));
			AnimateFeedbackBox(1);
			feedBackLabel.text = superHeatedVaporTutorialText[textCount];
			EasyTouch_FreeCam.inTutorialMenu = true;
			axisCam.enabled = true;
			feedBackHeader.text = "Level 6: Super Heated";
			
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 1.5f, -1.25f);
            
            camPath = new Vector3[2];
            camPath[0] = Camera.main.transform.position;
            camPath[1] = ThermoMath.ThermoPointToRealPoint(new Vector2(0.01f, 10000f), 
                graphManager.tpvOrigin.transform.position) + new Vector3(-5f, 0f, -5f);
            iTween.MoveTo(Camera.main.gameObject, 
                iTween.Hash(
                    "path",         camPath, 
                    "looktarget",   lookTarget.transform,
                    "time",         3f,
                    "easetype",     iTween.EaseType.linear));
			yield return new WaitForSeconds(3f);
            
            lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			lookTarget.transform.position += new Vector3(1f, 4f, -1.25f);

            camPath = new Vector3[3];
            camPath[0] = ThermoMath.ThermoPointToRealPoint(new Vector2(0.01f, 10000f), 
                graphManager.tpvOrigin.transform.position) + new Vector3(-5f, 0f, -5f);
            camPath[1] = ThermoMath.ThermoPointToRealPoint(new Vector2(50f, 10000f), 
                graphManager.tpvOrigin.transform.position) + new Vector3(-2f, 0f, -5f);
            camPath[2] = ThermoMath.ThermoPointToRealPoint(new Vector2(1000f, 10000f), 
                graphManager.tpvOrigin.transform.position) + new Vector3(2f, 7f, -4f);
            iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3.5f,
					"easetype", 	iTween.EaseType.linear));
            // Waits a second longer than the 3.5 s flight before drawing the lines and allowing
            // touch.
            yield return new WaitForSeconds(4.5f);
            
            constraintManager.ClearConstraints();
			constraintManager.DrawConstraints();
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            globalVals.selectedConstraint.Glow();
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();

            allowTouch = true;
            break;
        case 1:
			feedBackLabel.text = superHeatedVaporTutorialText[textCount];
			break;
        case 2:
            feedBackLabel.text = superHeatedVaporTutorialText[textCount];
			break;
        // Play set-up, identical to level 5's step 2.
        case 3:
            AnimateFeedbackBox(1);
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
			constraintManager.ClearConstraints();
            constraintManager.DrawConstraints();
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().AppearMarkerLines();
            globalVals.selectedConstraint.Glow();
            distanceMarkerCam.enabled = true;
			surfaceMarkerCam.enabled = true;
            statsHudCam.enabled = true;
			statsHudCamUI.enabled = true;
        	heatclubCam.enabled = true;
			heatclubCamUI.enabled = true;
			workclubCam.enabled = true;
			workclubCamUI.enabled = true;
			hitCam.enabled = true;
			hitCamUI.enabled = true;
            EnergySelectionButton.SetActive(true);
			smallHeatButton.SetActive(true);
			mediumHeatButton.SetActive(true);
			largeHeatButton.SetActive(true);
			smallWorkButton.SetActive(true);
			mediumWorkButton.SetActive(true);
			largeWorkButton.SetActive(true);
			TemperatureButton.SetActive(true);
			PressureButton.SetActive(true);
			VolumeButton.SetActive(true);
			EntropyButton.SetActive(true);
			InternalEnergyButton.SetActive(true);
			goalsScored = 0;
			moves = 0;
			ballStartPosition = gameBall.transform.position;
			EndMoveRepositionCamera();
            break;
        // Goals 1 and 2 rewind to step 3 with the ball moved onto the goal just reached. The third
        // goal moves to SUPER_CRITICAL.
        case 4:
            goalsScored++;
			if(goalsScored == 1) {
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.01f, 10000f),
                    graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 2) {
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(500f, 1000f),
                    graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 3) {
				textCount--;
				allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
				hitCamUI.enabled = statsHudCamUI.enabled = false;
				goalsScored = 0;
				moves = 0;
				feedBackLabel.text = allConstraintsTutorialText[textCount];
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.001f),
					graphManager.tpvOrigin.transform.position);
				ClearArrows();
				ClearCameras();
				ClearButtons();
				GameObject.Find("Globals").GetComponent<NeonLineRendering>().ClearDistanceMarkers();
				feedbackCam.enabled = true;
				ballManager.ballTrail.time = -1f;
				camPath = new Vector3[2];
				camPath[0] = Camera.main.transform.position;
				camPath[1] = new Vector3(-45f, 25f, -30f);
				lookTarget.transform.position = graphManager.tpvOrigin.transform.position;
				iTween.MoveTo(Camera.main.gameObject, 
					iTween.Hash(
						"path", 		camPath, 
						"looktarget", 	lookTarget.transform,
						"time", 		4f,
						"easetype", 	iTween.EaseType.easeInOutCubic));
				currentState = TUTORIAL_STATE.SUPER_CRITICAL;
			}
			break;
		}
		
		subState++;
		textCount++;
		
		// Reached only from the third goal.
		if(subState == 5) {
			subState = -1;
			textCount = 0;
			
			previousTotalScore = totalScore;
			
			yield return new WaitForSeconds(3f);
			
			levelComplete.completeStarted = true;
			StartCoroutine(levelComplete.StartCompleteScreen(totalNumberMoves, minimumNumberMoves, numberGoals, numberLevels));
			
			while(levelComplete.completeStarted) {
				totalScore = previousTotalScore + levelComplete.finalScore;
				
				yield return new WaitForFixedUpdate();
			}
			
			DataCollection.EndUnit(new ADALevelEnd("Level 6 End", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				levelStart.goal_point, true));
			
			SuperCriticalTutorial();
		}
    }
    
    /// <summary>
    /// Level 7, the same five-step layout as level 6 with a different start, goals and camera tour.
    /// </summary>
    public IEnumerator SuperCriticalTutorialCoroutine() {
        #region Initialize Level Properties
        // Nine minimum moves over three goals gives 3 per goal, the handler's threshold here.
        if(subState == -1) {
            subState = 0;
            numberGoals = 3;
			totalNumberMoves = 0;
			minimumNumberMoves = 9;
        }
        #endregion
        
        switch(subState) {
        // The first flight heads to a point offset from a converted thermo point while looking at
        // the ball's own position, since no offset is added to lookTarget here.
        case 0: 
            gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1000f, 0.001f), 
				graphManager.tpvOrigin.transform.position);
            globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(374f, 0.003f), 
				graphManager.tpvOrigin.transform.position);
            DataCollection.StartUnit(levelStart = new ADALevelStart("Level 7 Start", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				ThermoMath.RealPointToThermoPoint(endPoint.transform.position, 
				graphManager.tpvOrigin.transform.position)));
			AnimateFeedbackBox(1);
			feedBackLabel.text = superCriticalTutorialText[textCount];
			EasyTouch_FreeCam.inTutorialMenu = true;
			axisCam.enabled = true;
			feedBackHeader.text = "Level 7: Super Critical";
			
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
            
            camPath = new Vector3[2];
            camPath[0] = Camera.main.transform.position;
            camPath[1] = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.0301f), 
                graphManager.tpvOrigin.transform.position) + new Vector3(-5f, 2f, -5f);
            iTween.MoveTo(Camera.main.gameObject, 
                iTween.Hash(
                    "path",         camPath, 
                    "looktarget",   lookTarget.transform,
                    "time",         3f,
                    "easetype",     iTween.EaseType.linear));
			yield return new WaitForSeconds(3f);
            
            lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			// For the second flight the look target drops 1.5 units below the ball.
			lookTarget.transform.position += new Vector3(0f, -1.5f, 0f);
            
            camPath = new Vector3[2];
            camPath[0] = ThermoMath.ThermoPointToRealPoint(new Vector2(1000f, 0.03f), 
                graphManager.tpvOrigin.transform.position) + new Vector3(2f, 0f, -5f);
            camPath[1] = ThermoMath.ThermoPointToRealPoint(new Vector2(374f, 0.001f), 
                graphManager.tpvOrigin.transform.position) + new Vector3(-5f, -2f, -5f);
            iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		2f,
					"easetype", 	iTween.EaseType.linear));
            yield return new WaitForSeconds(2f);
            
            constraintManager.ClearConstraints();
			constraintManager.DrawConstraints();
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            globalVals.selectedConstraint.Glow();
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();

            allowTouch = true;
            break;
        case 1:
			feedBackLabel.text = superCriticalTutorialText[textCount];
			break;
        case 2:
            feedBackLabel.text = superCriticalTutorialText[textCount];
			break;
        // Play set-up, identical to levels 5 and 6.
        case 3:
            allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
			AnimateFeedbackBox(1);
            constraintManager.ClearConstraints();
            constraintManager.DrawConstraints();
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().AppearMarkerLines();
            globalVals.selectedConstraint.Glow();
            distanceMarkerCam.enabled = true;
            surfaceMarkerCam.enabled = true;
            statsHudCam.enabled = true;
            statsHudCamUI.enabled = true;
            heatclubCam.enabled = true;
            heatclubCamUI.enabled = true;
            workclubCam.enabled = true;
            workclubCamUI.enabled = true;
            hitCam.enabled = true;
            hitCamUI.enabled = true;
            EnergySelectionButton.SetActive(true);
            smallHeatButton.SetActive(true);
            mediumHeatButton.SetActive(true);
            largeHeatButton.SetActive(true);
            smallWorkButton.SetActive(true);
            mediumWorkButton.SetActive(true);
            largeWorkButton.SetActive(true);
            TemperatureButton.SetActive(true);
            PressureButton.SetActive(true);
            VolumeButton.SetActive(true);
            EntropyButton.SetActive(true);
            InternalEnergyButton.SetActive(true);
            goalsScored = 0;
            moves = 0;
            ballStartPosition = gameBall.transform.position;
            EndMoveRepositionCamera();
            break;
        // Goals 1 and 2 rewind to step 3. The third goal moves the state to ALL_REGIONS.
        case 4:
            goalsScored++;
			if(goalsScored == 1) {
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1000f, 0.001f),
                    graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 2) {
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(500f, 0.008f),
                    graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 3) {
				textCount--;
				allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
				hitCamUI.enabled = statsHudCamUI.enabled = false;
				goalsScored = 0;
				moves = 0;
				feedBackLabel.text = allConstraintsTutorialText[textCount];
                gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.001f),
					graphManager.tpvOrigin.transform.position);
				ClearArrows();
				ClearCameras();
				ClearButtons();
				GameObject.Find("Globals").GetComponent<NeonLineRendering>().ClearDistanceMarkers();
				feedbackCam.enabled = true;
				ballManager.ballTrail.time = -1f;
				camPath = new Vector3[2];
				camPath[0] = Camera.main.transform.position;
				camPath[1] = new Vector3(-45f, 25f, -30f);
				lookTarget.transform.position = graphManager.tpvOrigin.transform.position;
				iTween.MoveTo(Camera.main.gameObject, 
					iTween.Hash(
						"path", 		camPath, 
						"looktarget", 	lookTarget.transform,
						"time", 		4f,
						"easetype", 	iTween.EaseType.easeInOutCubic));
				currentState = TUTORIAL_STATE.ALL_REGIONS;
			}
			break;
		}
		
		subState++;
		textCount++;
		
		// Reached only from the third goal.
		if(subState == 5) {
			subState = -1;
			textCount = 0;
			
			previousTotalScore = totalScore;
			
			yield return new WaitForSeconds(3f);
			
			levelComplete.completeStarted = true;
			StartCoroutine(levelComplete.StartCompleteScreen(totalNumberMoves, minimumNumberMoves, numberGoals, numberLevels));
			
			while(levelComplete.completeStarted) {
				totalScore = previousTotalScore + levelComplete.finalScore;
				
				yield return new WaitForFixedUpdate();
			}
			
			DataCollection.EndUnit(new ADALevelEnd("Level 7 End", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				levelStart.goal_point, true));
			
			AllRegionsTutorial();
		}
    }
    
    /// <summary>
    /// Level 8, a 7-step script: message steps 0 to 2, play set-up at step 3, eight goals at step
    /// 4, a closing message at step 5, and the complete screen at step 6, after which level 9
    /// starts.
    /// </summary>
    public IEnumerator AllRegionsTutorialCoroutine() {
        #region Initialzie Level Properties
        // Eighty minimum moves over eight goals gives 10 per goal, the handler's threshold for
        // this level.
        if(subState == -1) {
            subState = 0;
            numberGoals = 8;
			totalNumberMoves = 0;
			minimumNumberMoves = 80;
        }
        #endregion
        
        switch(subState) {
        case 0:
            gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.00301f), 
				graphManager.tpvOrigin.transform.position);
            globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.02f, 0.001f), 
				graphManager.tpvOrigin.transform.position);
            DataCollection.StartUnit(levelStart = new ADALevelStart("Level 8 Start", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				ThermoMath.RealPointToThermoPoint(endPoint.transform.position, 
				graphManager.tpvOrigin.transform.position)));
			AnimateFeedbackBox(1);
			feedBackLabel.text = allRegionsTutorialText[textCount];
			EasyTouch_FreeCam.inTutorialMenu = true;
			axisCam.enabled = true;
			feedBackHeader.text = "Level 8: All Regions";
			
			lookTarget.transform.position = gameBall.transform.position;
			lookTarget.transform.eulerAngles = gameBall.transform.eulerAngles;
			
			camPath = new Vector3[2];
			camPath[0] = Camera.main.transform.position;
			camPath[1] = gameBall.transform.position + new Vector3(-3f, 0f, -5f);
			iTween.MoveTo(Camera.main.gameObject, 
				iTween.Hash(
					"path", 		camPath, 
					"looktarget", 	lookTarget.transform,
					"time", 		3f,
					"easetype", 	iTween.EaseType.linear));
			yield return new WaitForSeconds(3f);
			
			constraintManager.ClearConstraints();
            constraintManager.DrawConstraints();
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			
			allowTouch = true;
			break;
		case 1:
			feedBackLabel.text = allRegionsTutorialText[textCount];
			break;
		case 2:
			feedBackLabel.text = allRegionsTutorialText[textCount];
			break;
		// Play set-up, identical to levels 5 to 7.
		case 3:
			AnimateFeedbackBox(1);
			allowTouch = EasyTouch_FreeCam.inTutorialMenu = false;
			constraintManager.ClearConstraints();
            constraintManager.DrawConstraints();
            globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().AppearMarkerLines();
            globalVals.selectedConstraint.Glow();
			distanceMarkerCam.enabled = true;
			surfaceMarkerCam.enabled = true;
            statsHudCam.enabled = true;
			statsHudCamUI.enabled = true;
        	heatclubCam.enabled = true;
			heatclubCamUI.enabled = true;
			workclubCam.enabled = true;
			workclubCamUI.enabled = true;
			hitCam.enabled = true;
			hitCamUI.enabled = true;
            EnergySelectionButton.SetActive(true);
			smallHeatButton.SetActive(true);
			mediumHeatButton.SetActive(true);
			largeHeatButton.SetActive(true);
			smallWorkButton.SetActive(true);
			mediumWorkButton.SetActive(true);
			largeWorkButton.SetActive(true);
			TemperatureButton.SetActive(true);
			PressureButton.SetActive(true);
			VolumeButton.SetActive(true);
			EntropyButton.SetActive(true);
			InternalEnergyButton.SetActive(true);
			goalsScored = 0;
			moves = 0;
			ballStartPosition = gameBall.transform.position;
			EndMoveRepositionCamera();
			break;
		// Goals 1 to 7 each move the ball onto the goal just reached, place the next goal and
		// rewind to step 3. The eighth goal keeps currentState unchanged, which is why the move
		// handler checks subState instead.
		case 4:
			goalsScored++;
			if(goalsScored == 1) {
				gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(100f, 0.1f),
					graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 2) {
				gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1100f, 5000f),
					graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 3) {
				gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1199f, 0.001f),
					graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 4) {
				gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(100f, 0.001f),
					graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 5) {
				gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(0.1f, 1000f),
					graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 6) {
				gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(25f, 0.1f),
					graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 7) {
				gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(600f, 0.003f),
					graphManager.tpvOrigin.transform.position);
				subState = 3;
				textCount -= 1;
			} else if(goalsScored == 8) {
				textCount--;
				AnimateFeedbackBox(1);
				allowTouch = EasyTouch_FreeCam.inTutorialMenu = true;
				hitCamUI.enabled = statsHudCamUI.enabled = false;
				goalsScored = 0;
				moves = 0;
				feedBackLabel.text = allRegionsTutorialText[textCount];
				gameBall.transform.position = endPoint.transform.position;
				globalVals.previousGameEndPoint = endPoint.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(373.95f, 0.001f),
					graphManager.tpvOrigin.transform.position);
				ClearArrows();
				ClearCameras();
				ClearButtons();
				GameObject.Find("Globals").GetComponent<NeonLineRendering>().ClearDistanceMarkers();
				feedbackCam.enabled = true;
				ballManager.ballTrail.time = -1f;
				camPath = new Vector3[2];
				camPath[0] = Camera.main.transform.position;
				camPath[1] = new Vector3(-45f, 25f, -30f);
				lookTarget.transform.position = graphManager.tpvOrigin.transform.position;
				iTween.MoveTo(Camera.main.gameObject, 
					iTween.Hash(
						"path", 		camPath, 
						"looktarget", 	lookTarget.transform,
						"time", 		4f,
						"easetype", 	iTween.EaseType.linear));
			}
			break;
		case 5:
			feedBackLabel.text = allRegionsTutorialText[textCount];
			break;
		// Unlike the other levels, the complete screen runs inside this step with no 3 s wait. The
		// state becomes NOT_IN_TUTORIAL only after the screen ends.
		case 6:
			AnimateFeedbackBox(1);
			allowTouch = false;
			
			levelComplete.completeStarted = true;
			previousTotalScore = totalScore;
			StartCoroutine(levelComplete.StartCompleteScreen(totalNumberMoves, minimumNumberMoves, numberGoals, numberLevels));
			
			while(levelComplete.completeStarted) {
				totalScore = previousTotalScore + levelComplete.finalScore;
				
				yield return new WaitForFixedUpdate();
			}
			
			allowTouch = false;
			currentState = TUTORIAL_STATE.NOT_IN_TUTORIAL;
			break;
		}
		
		subState++;
		textCount++;
		
		// Step 6's pass reaches 7. The end record is written here, after the screen, and then
		// level 9 starts.
		if(subState == 7) {
			subState = -1;
			textCount = 0;
			DataCollection.EndUnit(new ADALevelEnd("Level 8 End", ThermoMath.RealPointToThermoPoint(constraintManager.current_ball.transform.position, 
				graphManager.tpvOrigin.transform.position), 
				levelStart.goal_point, true));
			LevelNinePlay();
		}
    }
	
	/// <summary>
	/// Level 9: play with every camera and button on and the tutorial's rules off. Level 8's end
	/// and level select's ninth button both start it here.
	/// </summary>
	private void LevelNinePlay() {
		// Ends BallManager's tutorial rules.
		ballManager.inTutorial = 0;
		// The lines through the ball, one selected, as a level starts with them
		constraintManager.ClearConstraints();
		constraintManager.DrawConstraints();
		globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
		globalVals.selectedConstraint.Glow();
		// Clears both free camera flags; TouchToContinue ignores every touch while inMenu is set.
		EasyTouch_FreeCam.inTutorialMenu = EasyTouch_FreeCam.inMenu = false;
		distanceMarkerCam.enabled = true;
		surfaceMarkerCam.enabled = true;
		statsHudCam.enabled = true;
		statsHudCamUI.enabled = true;
		workclubCam.enabled = true;
		heatclubCam.enabled = true;
		workclubCamUI.enabled = true;
		heatclubCamUI.enabled = true;
		hitCam.enabled = true;
		hitCamUI.enabled = true;
		axisCam.enabled = true;
		// The marker and move counter cameras are turned on only here, in level 9.
		markersCam.enabled = true;
		moveCounterCam.enabled = true;
		EnergySelectionButton.SetActive(true);
		smallHeatButton.SetActive(true);
		mediumHeatButton.SetActive(true);
		largeHeatButton.SetActive(true);
		smallWorkButton.SetActive(true);
		mediumWorkButton.SetActive(true);
		largeWorkButton.SetActive(true);
		TemperatureButton.SetActive(true);
		PressureButton.SetActive(true);
		VolumeButton.SetActive(true);
		EntropyButton.SetActive(true);
		InternalEnergyButton.SetActive(true);
		// Called once level 9's controls are on; used both after level 8 and when level 9 is
		// picked from level select.
		globalVals.GetComponent<GameMetaManager>().FinishedTutorial();
	}
	#endregion
	
	#region Level Update Event Handlers
	
	/// <summary>
	/// The work flag is ignored. The click advances the script only at level 1 step 8 with touch
	/// allowed.
	/// </summary>
	private void EnergyRangeButtonClickEventHandler(bool work) {
		if(allowTouch) {
			if(currentState == TUTORIAL_STATE.MOVING) {
				if(subState == 8) {
					MovingTutorial();
				}
			}
		}
	}
	
	/// <summary>
	/// Step 9 follows the first press and step 10 the second. Step 10 also turns touch off, which
	/// makes a third press do nothing.
	/// </summary>
	private void EnergySelectionButtonClickEventHandler() {
		if(allowTouch) {
			if(currentState == TUTORIAL_STATE.MOVING) {
				if(subState == 9 || subState == 10) {
					MovingTutorial();
				}
			}
		}
	}
	
	/// <summary>
	/// Runs as a coroutine so that it can wait for EndMoveHover's replay before changing the level.
	/// </summary>
	private void MoveCompletionEventHandler(bool goalReached) {
		StartCoroutine(MoveCompletionEventHandlerCoroutine(goalReached));
	}
	
	/// <summary>
	/// Judges every completed move by state and step. A hit shows a message, replays, advances the
	/// level and moves the ball onto the reached goal. Too many misses replay and send the ball
	/// back to ballStartPosition. Either way the camera is reset and the lines are redrawn through
	/// the ball. In levels 2 to 8 only play steps are judged.
	/// </summary>
	private IEnumerator MoveCompletionEventHandlerCoroutine(bool goalReached) {	
		// Counts every move, including moves not judged below.
		totalNumberMoves++;
		
		if(currentState == TUTORIAL_STATE.MOVING) {
			// The guided move of step 10 completing. It runs step 11 and returns before any reset.
			if(subState == 11) {
				MovingTutorial();
				yield break;
			}
			
			if(goalReached == true) {
				// The message is chosen before the level step increments goalsScored, so case 0
				// means the first goal was just hit.
				switch(goalsScored) {
				case 0:
					errorHud.Add("1 down, 2 goals to go!.", Color.green, 2f);
					break;
				case 1:
					errorHud.Add("Nice! Complete 1 more goal.", Color.green, 2f);
					break;
				}
				
				// EndMoveHover sets startedReplay before its first yield, so the loop below always
				// waits for the whole replay or a skip.
				StartCoroutine(EndMoveHover(goalReached));
				
				while(startedReplay) {
					yield return new WaitForFixedUpdate();
				}
				
				// Runs step 14 synchronously up to its state change, so the check below already
				// sees CONSTRAINT after the third goal.
				MovingTutorial();
				
				if(currentState == TUTORIAL_STATE.CONSTRAINT) {
					yield break;
				}
			} else if(goalReached == false) {
				StartCoroutine(EndMoveHover(goalReached));
				
				while(startedReplay) {
					yield return new WaitForFixedUpdate();
				}
			}
			
			// In level 1 every judged move, hit or miss, puts the ball back at the start point
			// with the V line redrawn.
			ballManager.ballTrail.time = -1f;
            gameBall.transform.position = ThermoMath.ThermoPointToRealPoint(new Vector2(1f, 0.02f), 
				graphManager.tpvOrigin.transform.position);
            EndMoveRepositionCamera();
			constraintManager.DrawSingleConstraint("V");
			globalVals.selectedConstraint = constraintManager.constraints[0] as Constraint_Line;
			globalVals.selectedConstraint.Glow();
			GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
			hitCamUI.enabled = true;
		} else if(currentState == TUTORIAL_STATE.CONSTRAINT) {
			// Only steps 8 and 12 are play steps. Moves during other steps pass through without
			// being judged.
			if(subState == 8 || subState == 12) {
				// Captured before ConstraintTutorial replaces the goal, so it still holds the goal
				// just reached.
				Vector3 previousEndPoint = globalVals.previousGameEndPoint;
				// Counts this move for the goal. A hit clears it at once; a miss clears it only
				// once the threshold is reached.
				moves++;
				if(goalReached == true) {
					moves = 0;
					if(subState == 8) {
                        switch(goalsScored) {
						case 0:
							errorHud.Add("Excellent! 2 more goals to go.", Color.green, 2f);
							break;
						case 1:
							errorHud.Add("Keep it up! 1 more goal to go.", Color.green, 2f);
							break;
						}
					} else {
						switch(goalsScored) {
						case 0:
							errorHud.Add("Excellent! 2 more goals to go.", Color.green, 2f);
							break;
						case 1:
							errorHud.Add("Keep it up! 1 more goal to go.", Color.green, 2f);
							break;
						}
					}
					
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					ConstraintTutorial();
					
					if(currentState == TUTORIAL_STATE.FREEPLAY) {
						yield break;
					}
					
					// Play continues from the reached goal, which also becomes the new
					// ballStartPosition.
					gameBall.transform.position = previousEndPoint;
					ballStartPosition = gameBall.transform.position;
				} else if(goalReached == false && moves >= 2)  {
					moves = 0;
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					ballManager.ballTrail.time = -1f;
					gameBall.transform.position = ballStartPosition;
				}	
				
                // Runs after every judged move. The camera turns toward the current goal from
                // behind the ball, and the three lines are redrawn through the ball's spot.
                EndMoveRepositionCamera();
				constraintManager.ClearConstraints();
				constraintManager.DrawSingleConstraint("P");
				constraintManager.DrawSingleConstraint("T");
				constraintManager.DrawSingleConstraint("V");
				GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
				hitCamUI.enabled = true;
			} 
		} else if(currentState == TUTORIAL_STATE.FREEPLAY) {
			// Only step 5 is judged, and the failure threshold is 3 moves.
			if(subState == 5) {
				Vector3 previousEndPoint = globalVals.previousGameEndPoint;
				moves++;
				if(goalReached == true) {
					moves = 0;
					switch(goalsScored) {
					case 0:
						errorHud.Add("Excellent! 2 more goals to go.", Color.green, 2f);
						break;
					case 1:
						errorHud.Add("Keep it up! 1 more goal to go.", Color.green, 2f);
						break;
					}
					
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					FreePlayTutorial();
					// Set now and set again below after the ball moves. Only the final level-end
					// path leaves this value standing.
					ballStartPosition = gameBall.transform.position;
					
					if(currentState == TUTORIAL_STATE.WORK_INTRO) {
						yield break;
					}
					
					
					gameBall.transform.position = previousEndPoint;
					ballStartPosition = gameBall.transform.position;
				} else if(goalReached == false && moves >= 3)  {
					moves = 0;
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					ballManager.ballTrail.time = -1f;
					gameBall.transform.position = ballStartPosition;
				}	
                EndMoveRepositionCamera();
				constraintManager.ClearConstraints();
				constraintManager.DrawSingleConstraint("P");
				constraintManager.DrawSingleConstraint("T");
				constraintManager.DrawSingleConstraint("V");
				hitCamUI.enabled = true;
			}
		} else if(currentState == TUTORIAL_STATE.WORK_INTRO) {
			// Only step 6 is judged, with a threshold of 3. The trail is cut before each teleport
			// in this level.
			if(subState == 6) {
				Vector3 previousEndPoint = globalVals.previousGameEndPoint;
				moves++;
				if(goalReached == true) {
					moves = 0;
					switch(goalsScored) {
					case 0:
						errorHud.Add("Excellent! 2 more goals to go.", Color.green, 2f);
						break;
					case 1:
						errorHud.Add("Keep it up! 1 more goal to go.", Color.green, 2f);
						break;
					}
					
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					WorkIntroTutorial();
					ballStartPosition = gameBall.transform.position;
					
					if(currentState == TUTORIAL_STATE.ALLCONSTRAINT) {
						yield break;
					}
					
					ballManager.ballTrail.time = -1f;
					gameBall.transform.position = previousEndPoint;
					ballStartPosition = gameBall.transform.position;
				} else if(goalReached == false && moves >= 3)  {
					moves = 0;
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					ballManager.ballTrail.time = -1f;
					gameBall.transform.position = ballStartPosition;
				}	
				
                EndMoveRepositionCamera();
				constraintManager.ClearConstraints();
				constraintManager.DrawSingleConstraint("P");
				constraintManager.DrawSingleConstraint("T");
				constraintManager.DrawSingleConstraint("V");
				hitCamUI.enabled = true;
			}
		} else if(currentState == TUTORIAL_STATE.ALLCONSTRAINT) {
			// Only step 3 is judged, with a threshold of 2. Lines are redrawn with
			// DrawConstraints, since this level has all five constraints.
			if(subState == 3) {
				Vector3 previousEndPoint = globalVals.previousGameEndPoint;
				moves++;
				if(goalReached == true) {
					moves = 0;
					switch(goalsScored) {
					case 0:
						errorHud.Add("Excellent! 2 more goals to go.", Color.green, 2f);
						break;
					case 1:
						errorHud.Add("Keep it up! 1 more goal to go.", Color.green, 2f);
						break;
					}
					
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					AllConstraintsTutorial();
					ballStartPosition = gameBall.transform.position;
					
					if(currentState == TUTORIAL_STATE.SUPER_HEATED) {
						yield break;
					}
					
					gameBall.transform.position = previousEndPoint;
					ballStartPosition = gameBall.transform.position;
				} else if(goalReached == false && moves >= 2)  {
					moves = 0;
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					ballManager.ballTrail.time = -1f;
					gameBall.transform.position = ballStartPosition;
				}	
                EndMoveRepositionCamera();
				constraintManager.ClearConstraints();
				constraintManager.DrawConstraints();
				hitCamUI.enabled = true;
			}
		} else if(currentState == TUTORIAL_STATE.SUPER_HEATED) {
			// Only step 4 is judged, with a threshold of 3.
			if(subState == 4) {
				Vector3 previousEndPoint = globalVals.previousGameEndPoint;
				moves++;
				if(goalReached == true) {
					moves = 0;
					switch(goalsScored) {
					case 0:
						errorHud.Add("Excellent! 2 more goals to go.", Color.green, 2f);
						break;
					case 1:
						errorHud.Add("Keep it up! 1 more goal to go.", Color.green, 2f);
						break;
					}
					
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					// Calls the coroutine directly.
					StartCoroutine(SuperHeatedTutorialCoroutine());
					ballStartPosition = gameBall.transform.position;
					
					// The third goal has already moved the state to level 7. Stop here so the ball
					// reset below does not run.
					if(currentState == TUTORIAL_STATE.SUPER_CRITICAL) {
						yield break;
					}
					
					gameBall.transform.position = previousEndPoint;
					ballStartPosition = gameBall.transform.position;
				} else if(goalReached == false && moves >= 3)  {
					moves = 0;
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					ballManager.ballTrail.time = -1f;
					gameBall.transform.position = ballStartPosition;
				}	
                EndMoveRepositionCamera();
				constraintManager.ClearConstraints();
				constraintManager.DrawConstraints();
				hitCamUI.enabled = true;
			}
		} else if(currentState == TUTORIAL_STATE.SUPER_CRITICAL) {
			// Only step 4 is judged, with a threshold of 3. The coroutine is started directly, so
			// no entry method recomputes currentPosition; the assignment at the end of this method
			// does that instead.
			if(subState == 4) {
				Vector3 previousEndPoint = globalVals.previousGameEndPoint;
				moves++;
				if(goalReached == true) {
					moves = 0;
					switch(goalsScored) {
					case 0:
						errorHud.Add("Excellent! 2 more goals to go.", Color.green, 2f);
						break;
					case 1:
						errorHud.Add("Keep it up! 1 more goal to go.", Color.green, 2f);
						break;
					}
					
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					// The third goal has switched the state to ALL_REGIONS by the time this
					// returns, which the check below uses to stop.
					StartCoroutine(SuperCriticalTutorialCoroutine());
					ballStartPosition = gameBall.transform.position;
					
					if(currentState == TUTORIAL_STATE.ALL_REGIONS) {
						yield break;
					}
					
					gameBall.transform.position = previousEndPoint;
					ballStartPosition = gameBall.transform.position;
				} else if(goalReached == false && moves >= 3)  {
					moves = 0;
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					ballManager.ballTrail.time = -1f;
					gameBall.transform.position = ballStartPosition;
				}	
                EndMoveRepositionCamera();
				constraintManager.ClearConstraints();
				constraintManager.DrawConstraints();
				hitCamUI.enabled = true;
			}
		} else if(currentState == TUTORIAL_STATE.ALL_REGIONS) {
			// Only step 4 is judged, and ten misses on one goal send the ball back.
			if(subState == 4) {
				Vector3 previousEndPoint = globalVals.previousGameEndPoint;
				moves++;
				if(goalReached == true) {
					moves = 0;
					switch(goalsScored) {
					// Cases 0 to 6 cover the first seven goals. The eighth shows no message here;
					// its step shows text[3] in the panel instead.
					case 0:
						errorHud.Add("7 more goals to go.", Color.green, 2f);
						break;
					case 1:
						errorHud.Add("6 more goals to go.", Color.green, 2f);
						break;
					case 2:
						errorHud.Add("5 more goals to go.", Color.green, 2f);
						break;
					case 3:
						errorHud.Add("Half way there! 4 more goals to go.", Color.green, 2f);
						break;
					case 4:
						errorHud.Add("3 more goals to go.", Color.green, 2f);
						break;
					case 5:
						errorHud.Add("Almost there! 2 more goals to go.", Color.green, 2f);
						break;
					case 6:
						errorHud.Add("Excellent! Here is your final goal.", Color.green, 2f);
						break;
					}
					
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					StartCoroutine(AllRegionsTutorialCoroutine());
					ballStartPosition = gameBall.transform.position;
					
					// The eighth goal has moved the level on from its goal step to the closing
					// texts. Stop here so the reset below (ball, camera, lines, hit button) does not run.
					if(subState != 4) {
						yield break;
					}
					
					gameBall.transform.position = previousEndPoint;
					ballStartPosition = gameBall.transform.position;
				} else if(goalReached == false && moves >= 10)  {
					moves = 0;
					StartCoroutine(EndMoveHover(goalReached));
					
					while(startedReplay) {
						yield return new WaitForFixedUpdate();
					}
					
					ballManager.ballTrail.time = -1f;
					gameBall.transform.position = ballStartPosition;
				}	
                EndMoveRepositionCamera();
				constraintManager.ClearConstraints();
				constraintManager.DrawConstraints();
				hitCamUI.enabled = true;
			}
		} else if(currentState == TUTORIAL_STATE.NOT_IN_TUTORIAL) {
			// Level 9's play: the lines through the ball again, as levels 5-8 draw them
			constraintManager.ClearConstraints();
			// The yield break paths above skip the position update that follows this branch. The
			// next level's entry method recomputes it after placing the ball.
			constraintManager.DrawConstraints();
		}
		
		// Since move validation should occur after tutorial validations, most keep this Vector2 updating line at the end of the function
		globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(gameBall.transform.position, 
			graphManager.tpvOrigin.transform.position);
	}
	
	// Once called, next frame of tutorial occurs since subState is increased
	private void TouchToContinue(Gesture gesture) {
		// A touch during a replay only ends the replay early and never advances a step.
		if(startedReplay) {
			skipReplay = true;
			return;
		}
		
		// A touch is ignored while touch is off or the free camera reports a menu.
		if(allowTouch == false || EasyTouch_FreeCam.inMenu == true) {
			return;
		}
		
		// At steps 8, 9, 10 and 14 only buttons or moves may advance level 1, so touches there are
		// ignored even with allowTouch on.
		if(currentState == TUTORIAL_STATE.MOVING) {
			if(subState != 8 && subState != 9 && subState != 10 && subState != 14) {
				MovingTutorial();
			}
		} else if(currentState == TUTORIAL_STATE.CONSTRAINT) {
			// From level 2 on, any allowed touch advances the step. Steps that must wait for a
			// button, the panel or a move turn allowTouch off instead.
			ConstraintTutorial();
		} else if(currentState == TUTORIAL_STATE.FREEPLAY) {
			FreePlayTutorial();
		} else if(currentState == TUTORIAL_STATE.WORK_INTRO) {
			WorkIntroTutorial();
		} else if(currentState == TUTORIAL_STATE.ALLCONSTRAINT) {
			AllConstraintsTutorial();
		} else if(currentState == TUTORIAL_STATE.SUPER_HEATED) {
			SuperHeatedTutorial();
		} else if(currentState == TUTORIAL_STATE.SUPER_CRITICAL) {
			SuperCriticalTutorial();
		} else if(currentState == TUTORIAL_STATE.ALL_REGIONS) {
			AllRegionsTutorial();
		}
	}
	
	/// <summary>
	/// Re-enables touch after level 2 steps 2 and 5, which turned it off so the player could try
	/// the camera or the panel. The next allowed tap then runs step 3 or 6.
	/// </summary>
	private void PanelTouchEvent() {
		if(currentState == TUTORIAL_STATE.CONSTRAINT) {
			if(subState == 3 || subState == 6) {
				allowTouch = EasyTouch_FreeCam.inTutorialMenu = true;
			}
		}
	}
	
	/// <summary>
	/// Flies the camera over 2 s to a point behind the ball, on the line away from
	/// globalVals.previousGameEndPoint, looking at the ball. The goal must be placed before this
	/// call for the view to face the new goal.
	/// </summary>
	private void EndMoveRepositionCamera() {
		lookTarget.transform.position = endPoint.transform.position;
		camPath = new Vector3[2];
		camPath[0] = Camera.main.transform.position;
		camPath[1] = LookThroughBallToEndPoint(gameBall.transform.position);
		lookTarget.transform.position = gameBall.transform.position;
		iTween.MoveTo(Camera.main.gameObject, 
			iTween.Hash(
				"path",         camPath, 
				"looktarget",   lookTarget.transform,
				"time",         2f,
				"easetype",     iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Replays a finished move by orbiting the camera around the ball while looking halfway to the
	/// goal. It ends after 3.5 s or when a touch sets skipReplay, then clears both flags.
	/// </summary>
	private IEnumerator EndMoveHover(bool goalReached) {		
		// Display error message based on distance
		if(goalReached == false) {
			// A miss is called short when the ball ended nearer its start than the goal is. With
			// the goal 10 units from the start and the ball 6 units out, the message asks for more
			// energy; at 12 units it asks for less.
			if(Vector3.Distance(ballStartPosition, gameBall.transform.position) < 
				Vector3.Distance(ballStartPosition, endPoint.transform.position)) {
				errorHud.Add("So close, try using more energy.", Color.red, 2f);
			} else {
				errorHud.Add("Too far from the goal, try using less energy.", Color.red, 2f);
			}
		}
		
		// Set before the first yield, so a caller that starts this coroutine and then polls
		// startedReplay sees true at once.
		startedReplay = true;
		startTime = Time.time;
		
		lookTarget.transform.position = Vector3.Lerp(gameBall.transform.position, 	endPoint.transform.position, 	0.5f);
		
		camPath = new Vector3[4];
		
		// If player is too close to ball to process camera movement, move the camera farther away
		camPath[0] = Vector3.Distance(Camera.main.transform.position, gameBall.transform.position) < 2f
            ? Vector3.MoveTowards(Camera.main.transform.position, gameBall.transform.position, -1f)
            : Vector3.MoveTowards(gameBall.transform.position, Camera.main.transform.position, 3f);
        
		// The other three waypoints add the camera's own axes to the first one, so the orbit
		// depends on which way the camera faced when the replay began.
		camPath[1] = camPath[0] + Camera.main.transform.right + Camera.main.transform.forward;
		camPath[2] = camPath[0] + Camera.main.transform.forward + Camera.main.transform.up;
		camPath[3] = camPath[0] + Camera.main.transform.forward - Camera.main.transform.right;
		
		iTween.MoveTo(Camera.main.gameObject, 
			iTween.Hash(
				"path", 		camPath, 
				"looktarget", 	lookTarget.transform,
				"time", 		3.5f,
				"easetype", 	iTween.EaseType.linear));
		
		// Checked once per fixed step, so a skip takes effect on the next fixed step.
		while(skipReplay == false && (Time.time - startTime < 3.5f)) {
			yield return new WaitForFixedUpdate();
		}
		
		startedReplay = skipReplay = false;
		
		// iTween.Stop with no arguments stops every running tween, so the orbit ends even when it
		// was skipped early.
		iTween.Stop();
	}
	
	#endregion
	
	#region Help Functions
	//Disables all cameras
	private void ClearCameras() {
		// The heat and work UI cameras are left as they are here; the level end steps turn them
		// off separately where needed.
		markersCam.enabled = false;
		heatclubCam.enabled = false;
		workclubCam.enabled = false;
		hitCam.enabled = false;
		hitCamUI.enabled = false;
		energyCam.enabled = false;
		statsHudCam.enabled = false;
		statsHudCamUI.enabled = false;
		feedbackCam.enabled = false;
		moveCounterCam.enabled = false;
        axisCam.enabled = false;
		distanceMarkerCam.enabled = false;
		surfaceMarkerCam.enabled = false;
	}

	// Turns off and freezes all arrows
	private void ClearArrows() {
		// The arrows are hidden first and their clips stopped after, so a later SetActive(true)
		// followed by PlayQueued starts from a stopped clip.
		downRightArrow.SetActive(false);
        leftDownArrow.SetActive(false);
        longLeftDownArrow.SetActive(false);
        longLeftArrow.SetActive(false);
		downRightArrow.animation.Stop("DownRightArrowAnimation");
		longLeftArrow.animation.Stop("LongLeftArrowAnimation");
		leftDownArrow.animation.Stop("LeftDownArrowAnimation");
		longLeftDownArrow.animation.Stop("LongLeftDownArrowAnimation");
	}

	// Disables all buttons
	private void ClearButtons() {
		// Hides every magnitude, constraint and energy selection button. Each level's play set-up
		// turns on the ones it uses.
		smallWorkButton.SetActive(false);
		mediumWorkButton.SetActive(false);
		largeWorkButton.SetActive(false);
		smallHeatButton.SetActive(false);
		mediumHeatButton.SetActive(false);
		largeHeatButton.SetActive(false);
		TemperatureButton.SetActive(false);
		PressureButton.SetActive(false);
		VolumeButton.SetActive(false);
		EntropyButton.SetActive(false);
		InternalEnergyButton.SetActive(false);
        EnergySelectionButton.SetActive(false);
	}
	
	/// <summary>
	/// Case 0 is the centred panel clip and case 1 the corner clip. Starting with direction 1, the
	/// first call sets -1 and plays the clip backwards from time 1; the next sets 1 and plays it
	/// forwards from 0. Any other argument does nothing and leaves the flag unchanged.
	/// </summary>
	private void AnimateFeedbackBox(int animation) {
		switch(animation) {
		case 0:
			animateDirection = animateDirection * -1;
			feedBackPanel.animation["TutorialFeedbackModal"].speed = animateDirection;
			feedBackPanel.animation["TutorialFeedbackModal"].time = (animateDirection == 1) ? 0 : 1;
			feedBackPanel.animation.Play("TutorialFeedbackModal");
			break;
		case 1:
			animateDirection = animateDirection * -1;
			feedBackPanel.animation["TutorialFeedbackModalTopCorner"].speed = animateDirection;
			feedBackPanel.animation["TutorialFeedbackModalTopCorner"].time = (animateDirection == 1) ? 0 : 1;
			feedBackPanel.animation.Play("TutorialFeedbackModalTopCorner");
			break;
		default:
			break;
		}
	}
	
	// Helper function to mark information as invisible
	private void ClearStatsInformation(bool show) {
		// Showing only restores the two sprites' alpha to 1. The labels get their text back from
		// Update on its next frame.
		if(show == true) {
			Color color;
			
			color = scoreBacking.color;
			color.a = 1f;
			scoreBacking.color = color;
			
			color = scoreBackground.color;
			color.a = 1f;
			scoreBackground.color = color;
		} else {
			bonusStaticLabel.text = string.Empty;
			bonusLabel.text = string.Empty;
			scoreLabel.text = string.Empty;
			currentLevelLabel.text = string.Empty;
			
			Color color;
			
			color = scoreBacking.color;
			color.a = 0f;
			scoreBacking.color = color;
			
			color = scoreBackground.color;
			color.a = 0f;
			scoreBackground.color = color;
		}
	}
	
	/// <summary>
	/// Returns a camera position behind the ball, facing the goal. Example: with the ball at
	/// (0,0,0), the goal at (10,0,0) and a camera distance of 5, the negative MoveTowards step
	/// gives (-5,0,0), and the half-unit lift makes (-5,0.5,0).
	/// </summary>
	private Vector3 LookThroughBallToEndPoint(Vector3 ballPosition) {
		GameObject temp = new GameObject();
		Vector3 returnValue = new Vector3();
		
		temp.transform.position = ballPosition;
		
		temp.transform.LookAt(globalVals.previousGameEndPoint);
		
		// A negative maxDistanceDelta makes MoveTowards step away from the target, here by
		// EasyTouch_FreeCam.distance.
		temp.transform.position = Vector3.MoveTowards(temp.transform.position, 
			globalVals.previousGameEndPoint, -EasyTouch_FreeCam.distance);
		
		returnValue = temp.transform.position + new Vector3(0f, 0.5f, 0f);
		
		// Tells the free camera that the camera was just repositioned from here.
		EasyTouch_FreeCam.firstRun = true;
		
		// The helper object exists only for this calculation and is destroyed before returning.
		Destroy(temp);
		
		return returnValue;
	}
	#endregion
}
