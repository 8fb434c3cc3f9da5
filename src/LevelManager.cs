/*
 * Drives a level from load to completion. LoadLevel takes the current Level from LevelsList and
 * resets its restriction. It then pushes the goals, ball position, labels and view mode into the
 * GameStatus singleton and switches to showing intro prompts. Update runs a small state machine
 * each frame: it waits while an iTween camera pan or a prompt is active, walks the level's Node
 * chain, and starts play when the chain ends. MakeMove, CheckMove and the energy helpers apply the
 * restriction's move counts and heat, work and total energy caps, raising messages through
 * ShowNode's queue. ThermoEvents goal callbacks either advance through the goals in order or jump
 * to the end prompts, and dismissing the last end prompt loads the next level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class LevelManager : Singleton<LevelManager>
{
	
	/// <summary>
	/// Phases read by Update. NotStarted and LevelPlaying do nothing per frame; the other states
	/// take a step only once cameraMoving and showingNode are both false.
	/// </summary>
	private enum LevelState
	{
		NotStarted,
		ShowingIntroNodes,
		PanningToGoalsAndBall,
		LevelPlaying,
		ShowingEndNodes
	};

	private GameObject nodePrefab;
	/// <summary>
	/// Prompt view found by name in Start. ShowNode fills it and DismissNode hides it, so it must
	/// be set before any prompt is raised.
	/// </summary>
	private InfoNodeScript nodePrefabScript;

	public LevelsList levelsList;
	public Level currentLevel;
	/// <summary>
	/// Zero-based index into levelsList; the header shows it plus one.
	/// </summary>
	public int currentLevelNumber = 0;
	
	/// <summary>
	/// For levels whose correctGoal is below zero, this is the goal that must be reached next; when
	/// it equals goals.Count, the level is done.
	/// </summary>
	private int currentGoalIndex = 0;

	/// <summary>
	/// Step of the goal-and-ball camera tour: -1 when idle, 0 to goals.Count-1 for each goal,
	/// goals.Count for the ball view, and anything higher ends the tour.
	/// </summary>
	private int panningIndex = -1;
	
	#region Level Building And Loading
	
	LevelState levelState = LevelState.NotStarted;
	Node currentNode;
	
	/// <summary>
	/// Set by PanComplete and cleared by DismissNode, so a node with a camera move pans once, then
	/// shows, and the next node gets its own pan.
	/// </summary>
	bool panComplete = false;
	
	/// <summary>
	/// True while a prompt is on screen. It pauses the state machine and makes ShowNode queue new
	/// prompts instead of replacing the shown one.
	/// </summary>
	bool showingNode = false;
	/// <summary>
	/// True from PanToObjects until iTween calls PanComplete.
	/// </summary>
	bool cameraMoving = false;
	
	/// <summary>
	/// Slots are indexed by the Constraint value cast to int, the same index used for
	/// restriction.movesAvailable.
	/// </summary>
	UILabel[] movesLeftLabels;
	
	/// <summary>
	/// In the goal tour, the camera stops this many units from each goal, on the line from the goal
	/// toward where the camera is.
	/// </summary>
	int distanceFromGoalWhileShowing = 5;
	
	Queue<Node> nodeQueue = new Queue<Node>();
	/// <summary>
	/// The prompt on screen or last shown; DismissNode compares it with currentNode to tell
	/// scripted prompts from messages, and reads its title.
	/// </summary>
	Node shownNode;
	
	GameObject thermoSurface;
	
	/// <summary>
	/// Event handlers are attached first, then UI objects are found by name; LoadLevel uses
	/// movesLeftLabels and nodePrefabScript, so they must be set before it runs. GameObject.Find
	/// returns null for a missing name, which makes the GetComponent call throw.
	/// </summary>
	void Start(){
		ThermoEvents.GoalWasAchieved +=GoalReached;
		ThermoEvents.SlingShotMoveFinished += SlingShotMoveComplete;
		
		ThermoEvents.RunningHeatChange += UpdateEnergyStats;
		ThermoEvents.RunningWorkChange += UpdateEnergyStats;
		
		nodePrefabScript = GameObject.Find("LevelInfoUIView").GetComponent<InfoNodeScript>();
		nodePrefabScript.gameObject.SetActive(showingNode);
		
		movesLeftLabels = new UILabel[5];
		movesLeftLabels[(int)Constraint.temperature] = GameObject.Find("TempMovesLeftLabel").GetComponent<UILabel>();
		movesLeftLabels[(int)Constraint.volume] = GameObject.Find("VolumeMovesLeftLabel").GetComponent<UILabel>();
		movesLeftLabels[(int)Constraint.pressure] = GameObject.Find("PressureMovesLeftLabel").GetComponent<UILabel>();
		movesLeftLabels[(int)Constraint.internalEntropy] = GameObject.Find("IntEntropyMovesLeftLabel").GetComponent<UILabel>();
		movesLeftLabels[(int)Constraint.internalEnergy] = GameObject.Find("IntEnergyMovesLeftLabel").GetComponent<UILabel>();
		
		levelsList = new LevelsList();
		LoadLevel();
	}
	
	/// <summary>
	/// Removes the same handlers added in Start; UpdateEnergyStats was added to two events and is
	/// removed from both.
	/// </summary>
	void OnDestroy(){
		ThermoEvents.GoalWasAchieved -= GoalReached;
		ThermoEvents.SlingShotMoveFinished -= SlingShotMoveComplete;
		ThermoEvents.RunningHeatChange -= UpdateEnergyStats;
		ThermoEvents.RunningWorkChange -= UpdateEnergyStats;
	}
	
	/// <summary>
	/// Also called to restart the current level and to go to the next one. The level's prompts
	/// start only after the state is set to ShowingIntroNodes at the end, so everything in between
	/// is done before Update acts.
	/// </summary>
	public void LoadLevel(){
		levelState = LevelState.NotStarted;
		
		currentLevel = levelsList.level(currentLevelNumber);
		// levelsList hands back the same Level object on every load, so its restriction is reset
		// to clear moves used in an earlier attempt.
		currentLevel.restriction.reset();
		// Running heat and work are zeroed once the level's limits are read, so energy labels
		// never show totals or limits left over from the previous level.
		ThermoEvents.GameStatusRunningHeatChange(0);
		ThermoEvents.GameStatusRunningWorkChange(0);
		Singleton<GameStatus>.Instance.SetLevelHeaderText("Level " + (currentLevelNumber+1));
		// Throws before any goal or label is set up if no constraint can be used at all.
		CheckIfAConstraintIsAvailable();
		// Cleared so the first Driving move of this level is not charged to a constraint from the
		// previous one.
		prevConstraint = Constraint.unknown;
		
		// Deselects any constraint through the click event; the null check covers the case where
		// nothing is subscribed.
		if (ThermoEvents.GameStatusConstraintClick != null)
            ThermoEvents.GameStatusConstraintClick(Constraint.unknown);
        
        // Tool UI stays hidden during the intro; UpdateVisibility turns it back on from the
        // level's Tool flags.
        ClearVisibility();
		
		// Pan and zoom stay off during the intro and are set from the Tool when play begins.
		Singleton<GameStatus>.Instance.AllowPan(false);
		Singleton<GameStatus>.Instance.AllowZoom(false);
		if(currentLevel.gameType == GameType.Driving)
			Singleton<GameStatus>.Instance.UseThrottleView();
		else
			Singleton<GameStatus>.Instance.UseSlingShotView();
		
		Singleton<GameStatus>.Instance.SetBallPosition(currentLevel.ballStartingPoint);
		
		currentGoalIndex = 0;
		Singleton<GameStatus>.Instance.InitGoals(currentLevel.goals.Count);
		for(int i=0; i<currentLevel.goals.Count; i++)
		{
			Singleton<GameStatus>.Instance.SetGoalPosition(i, currentLevel.goals[i].goalLocation);
			
			// Visible goals: when correctGoal is 0 or more, every goal is selected because the
			// player picks one. Otherwise only goal 0 is selected, later goals at goal 0's
			// location are switched off, and the rest are shown inactive. For example, goals 0 and
			// 4 sharing a corner leaves goal 4 off at load.
			if (currentLevel.goalsVisible){
				if(currentLevel.correctGoal >= 0 || i == currentGoalIndex)
					Singleton<GameStatus>.Instance.SetGoalVisibility(i, ThermoUIObjectVisibility.selected);
				else if (currentLevel.goals[0].goalLocation == currentLevel.goals[i].goalLocation)
					Singleton<GameStatus>.Instance.Goals[i].SetActive(false);
				else
					Singleton<GameStatus>.Instance.SetGoalVisibility(i, ThermoUIObjectVisibility.inactive);
				
			}else{
				// Hidden goals: either every goal (correctGoal 0 or more) or only goal 0 stays
				// active but invisible; the others are switched off until GoalReached turns them
				// on.
				if(currentLevel.correctGoal >= 0 || i == currentGoalIndex)
					Singleton<GameStatus>.Instance.SetGoalVisibility(i, ThermoUIObjectVisibility.invisible);
				else
					Singleton<GameStatus>.Instance.Goals[i].SetActive(false);
			}
		}
		
		// These read the reset restriction and currentGoalIndex 0, so they come after both are
		// set.
		UpdateLevelStats();
		UpdateAllMovesLeft();
		
		currentNode = currentLevel.initialNode;
		levelState = LevelState.ShowingIntroNodes;
	}
	
	/// <summary>
	/// Returns at the first constraint CheckMove allows while the level has a nonzero heat limit (j
	/// 0) or a nonzero work limit (j 1); a limit of -1 counts as nonzero. With maxHeat and maxWork
	/// both 0, it always throws.
	/// </summary>
	private void CheckIfAConstraintIsAvailable()
	{
		for(int i = 0; i < 5; i ++)
		{
			for(int j = 0; j <2; j ++)
			{
				if(CheckMove((Constraint)i) && ((currentLevel.restriction.maxWork != 0 && j==1) || (currentLevel.restriction.maxHeat != 0 && j == 0) || j == 2))
				{
					return;
				}
			}
		}
		throw new UnityException("Error: No available initial constraints");
			
	}
	
	private void ClearVisibility()
	{
		Singleton<GameStatus>.Instance.SetMiniMapVisibility(false);
		Singleton<GameStatus>.Instance.SetLevelLabelVisibility(false);
		Singleton<GameStatus>.Instance.SetSurfaceLabelVisibility(false);
		Singleton<GameStatus>.Instance.SetPositionLabelVisibility(false);
		Singleton<GameStatus>.Instance.SetEnergyMarkerVisibility(false);
		Singleton<GameStatus>.Instance.SetEnergyTotalsLabelVisibility(false);
		Singleton<GameStatus>.Instance.SetAllConstraintVisibility(new ThermoUIObjectVisibility[5]);
	}
	
	/// <summary>
	/// Applies the Tool flags, then shows each constraint as selected, unselected or invisible from
	/// CheckMove and the current constraint. Runs when the intro or the pan tour ends.
	/// </summary>
	private void UpdateVisibility()
	{
		Singleton<GameStatus>.Instance.SetMiniMapVisibility(currentLevel.tool.miniMapVisible);
		Singleton<GameStatus>.Instance.SetLevelLabelVisibility(currentLevel.tool.levelLabelVisible);
		Singleton<GameStatus>.Instance.SetSurfaceLabelVisibility(currentLevel.tool.surfaceLabelVisible);
		Singleton<GameStatus>.Instance.SetPositionLabelVisibility(currentLevel.tool.positionLabelVisible);
		Singleton<GameStatus>.Instance.SetEnergyMarkerVisibility(currentLevel.tool.distanceMarkersVisible);
		Singleton<GameStatus>.Instance.SetEnergyTotalsLabelVisibility(currentLevel.tool.energyTotalsLabelVisible);

		for(int i = 0; i < 5; i ++)
		{
			Singleton<GameStatus>.Instance.SetConstraintVisibility((Constraint)i,
					CheckMove((Constraint)i) ? (i == (int)(Singleton<GameStatus>.Instance.CurrentConstraint) ? 
						ThermoUIObjectVisibility.selected : ThermoUIObjectVisibility.unselected) : ThermoUIObjectVisibility.invisible);
		}
	}
	
	// Callback after a goal is reached.
	public void GoalReached(int goalNumber) {
		// Ordered mode: only the goal equal to currentGoalIndex counts. With three goals, hitting
		// goal 1 first does nothing. Hitting goal 0 moves the index to 1, dims or hides goal 0 and
		// selects goal 1. After goal 2 the index is 3, equal to Count, so the end prompts start.
		if(currentLevel.correctGoal < 0)
		{
			if(currentGoalIndex == goalNumber)
			{
				currentGoalIndex ++;
				
				if(currentGoalIndex==currentLevel.goals.Count)
				{
					// In ordered mode the first goal node is the only end prompt used.
					currentNode = currentLevel.goalNodes[0];
					levelState = LevelState.ShowingEndNodes;
				}
				else{
					if(!currentLevel.goalsVisible)
						Singleton<GameStatus>.Instance.Goals[currentGoalIndex-1].SetActive(false);
					else
						Singleton<GameStatus>.Instance.SetGoalVisibility(currentGoalIndex-1, 
							ThermoUIObjectVisibility.inactive);
					Singleton<GameStatus>.Instance.Goals[currentGoalIndex].SetActive(true);
					Singleton<GameStatus>.Instance.SetGoalVisibility(currentGoalIndex,
						currentLevel.goalsVisible ? 
						ThermoUIObjectVisibility.selected : ThermoUIObjectVisibility.invisible);
					
					// When the last goal shares goal 0's location, as in a loop, goal 0's object
					// is turned off so only the current goal is there.
					if(currentGoalIndex == currentLevel.goals.Count-1 && 
						currentLevel.goals[0].goalLocation == currentLevel.goals[currentGoalIndex].goalLocation){
						Singleton<GameStatus>.Instance.Goals[0].SetActive(false);
					}
				}
			}
		}
		else
		{
			// Choice mode: any goal ends the level, and goalNodes is indexed by the goal hit, so
			// it needs one node per goal.
			currentNode = currentLevel.goalNodes[goalNumber];
			levelState = LevelState.ShowingEndNodes;
		}
		
		
		// Skipped once every ordered goal is done, since UpdateLevelStats reads the goal position
		// at currentGoalIndex, which would then be past the last goal.
		if(currentGoalIndex<currentLevel.goals.Count)
			UpdateLevelStats();
	}
	
	void Update()
	{
		switch(levelState)
		{
		case LevelState.NotStarted:
			break;
		case LevelState.LevelPlaying:
			break;
		case LevelState.ShowingIntroNodes:
			// One step per pass: end the intro, start this node's camera pan, or show the node.
			// DismissNode then moves currentNode along its chain.
			if(!(cameraMoving || showingNode))
			{
				if(currentNode == null)
				{
					panningIndex = -1;
					UpdateVisibility();
					Singleton<GameStatus>.Instance.AllowPan(currentLevel.tool.canPanCamera);
					Singleton<GameStatus>.Instance.AllowZoom(currentLevel.tool.canZoomCamera);
					levelState = LevelState.LevelPlaying;
				}
				else if(currentNode.cameraUsed && !panComplete)
				{
					// After PanComplete sets panComplete, the next pass takes the else branch and
					// shows the node.
					PanToObjects(new Vector3[] {currentNode.cameraStart}, currentNode.cameraFocus.transform, iTween.EaseType.linear);	
				}
				else
				{
					ShowNode(currentNode);
				}
			}
			break;
		case LevelState.PanningToGoalsAndBall:
			if(!cameraMoving)
			{
				panningIndex ++;
				// With three goals, steps 0 to 2 pan to the goals, step 3 pans to the ball's
				// starting view, and step 4 ends the tour.
				if(panningIndex >= (currentLevel.goals.Count+1))
				{
					panningIndex = -1;
					UpdateVisibility();
					Singleton<GameStatus>.Instance.AllowPan(currentLevel.tool.canPanCamera);
					Singleton<GameStatus>.Instance.AllowZoom(currentLevel.tool.canZoomCamera);
					levelState = LevelState.LevelPlaying;
				}
				else
				{
					Transform cameraFocus;
					Vector3 positionToShow;
					
					if(panningIndex==currentLevel.goals.Count)
					{
						cameraFocus = Singleton<GameStatus>.Instance.Ball.transform;
						positionToShow = currentLevel.cameraStartingPoint;
					}
					else
					{
						cameraFocus = Singleton<GameStatus>.Instance.Goals[panningIndex].transform;
						// Example: a goal at the origin with the camera at (0,0,-20) gives a stop
						// point of (0,0,-5).
						positionToShow = cameraFocus.position+((Camera.main.transform.position - cameraFocus.position).normalized*distanceFromGoalWhileShowing);
					}
					
					PanToObjects(
						new Vector3[] {positionToShow}, 
						cameraFocus, 
						iTween.EaseType.linear);	
				}
			}
			break;
		case LevelState.ShowingEndNodes:
			if(!(cameraMoving || showingNode))
			{
				// All end prompts dismissed, so the next level is loaded, the first after the last.
				if(currentNode == null)
				{
					// LoadLevel sets ShowingIntroNodes again, so the new level's intro follows
					// straight away.
					currentLevelNumber = (currentLevelNumber + 1) % levelsList.levelCount();
					LoadLevel();
				}
				else if(currentNode.cameraUsed && !panComplete)
				{
					PanToObjects(new Vector3[] {currentNode.cameraStart}, 
						currentNode.cameraFocus.transform, iTween.EaseType.linear);	
				}
				else
				{
					ShowNode(currentNode);
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Builds an iTween path from the camera's current position through the given points, moves
	/// over three seconds looking at the focus, and hands the camera to manual control. Touch state
	/// is saved and UI hidden here; PanComplete restores touch.
	/// </summary>
	private void PanToObjects(Vector3[] panToLocations, 
		Transform cameraFocus, iTween.EaseType easeType)
	{
		Singleton<GameStatus>.Instance.SaveTouchState();
		Singleton<GameStatus>.Instance.MakeAllUIInvisible();
		
		Vector3[] hashTablePath = 
				new Vector3[] {Camera.main.transform.position}.Concat(panToLocations).ToArray();
		
		cameraMoving = true;
		Singleton<GameStatus>.Instance.SetManualCameraControl(cameraMoving,cameraFocus);
	    GameObject gameObj = Camera.main.gameObject;
	    Hashtable hashTable = new Hashtable();
	    hashTable.Add("path", hashTablePath);
	    hashTable.Add("looktarget", cameraFocus.position);
	    hashTable.Add("time", 3f);
	    hashTable.Add("easetype", easeType);
		// iTween calls this method by name on this object when the move ends, so renaming
		// PanComplete breaks the callback and leaves cameraMoving true.
		hashTable.Add("oncomplete", "PanComplete");
		hashTable.Add("oncompletetarget",this.gameObject);
	    iTween.MoveTo(gameObj, hashTable);
	}
	
	public void PanComplete()
	{
		cameraMoving = false;
		panComplete = true;
		Singleton<GameStatus>.Instance.SetManualCameraControl(cameraMoving, null);
		Singleton<GameStatus>.Instance.RestoreTouchState();
	}
	// This is the kind of rule check you would normally look at. It only checks the restrictions and
	// work and heat available.
	public bool CheckMove(Constraint constraint) {
		// An internal-entropy move also needs work left, and a volume move needs heat left; this
		// matches the toggle messages saying constant volume allows no work and constant entropy
		// no heat. For example, maxHeat 0 with no heat used blocks volume.
		return
			currentLevel.restriction.MoveAvailable(constraint)
				&& (WorkAvailable() || constraint != Constraint.internalEntropy)
				&& (HeatAvailable() || constraint != Constraint.volume);
	}
	
	/// <summary>
	/// In Driving levels, the constraint last driven on; a move is charged to it only when the
	/// player switches constraints, so one continuous drive counts as one move.
	/// </summary>
	Constraint prevConstraint = Constraint.unknown;
	// This checks to see if a move can be made and if it can it makes it.
	public void MakeMove(Constraint constraint, EnergySelection energySel, float changeInEnergy) {
		// No constraint picked: only a message is shown, and no move is made or charged.
		if(constraint == Constraint.unknown)
		{
			ShowNode(new Node("Select a Constraint", "You must select a constraint before moving."));
		}
		else if(changeInEnergy != 0) // the work check happens in the slingshot
		{
			if(currentLevel.gameType == GameType.Golfing || prevConstraint != constraint) // for a slingshot, always do this, ensures correct settings later
			{
				if(currentLevel.gameType == GameType.Driving)
				{
					// The previous constraint is charged, not the new one. Driving on volume and
					// then switching to pressure uses one volume move. The first switch after load
					// charges nothing.
					if(prevConstraint != Constraint.unknown)
					{
						currentLevel.restriction.MakeMove(prevConstraint);
						UpdateMovesLeftForConstraint(prevConstraint);
					}
					// A constraint that can no longer be used after this charge is dimmed.
					if(!CheckMove(prevConstraint))
					{
						Singleton<GameStatus>.Instance.SetConstraintVisibility(prevConstraint, ThermoUIObjectVisibility.inactive);
                    }
					// With one move left overall, every constraint except the current one is
					// zeroed and dimmed, so the last move can only continue along the current one.
					if(currentLevel.restriction.movesLeft == 1)
					{
						for(int i = 0; i < 5; i++)
						{
							if(i != (int)Singleton<GameStatus>.Instance.CurrentConstraint)
							{
								Singleton<GameStatus>.Instance.SetConstraintVisibility((Constraint)i, ThermoUIObjectVisibility.inactive);
								currentLevel.restriction.movesAvailable[i] = 0;
								UpdateMovesLeftForConstraint((Constraint)i);
							}
						}
					}
				}
				else
				{
					currentLevel.restriction.MakeMove(constraint);
					UpdateMovesLeftForConstraint (constraint);
				}
				prevConstraint = constraint;
			}
			// Only Golfing shots add energy through this event.
			if(currentLevel.gameType == GameType.Golfing)
				ThermoEvents.AddSlingShotEnergy(changeInEnergy);
			// Here we need to update the level stats. We don't need to check if
			// the level has been completed.
			UpdateLevelStats();
		}
	}
	
	
	
	private void UpdateAllMovesLeft()
	{
		for(int i = 0; i < 5; i ++)
		{
			UpdateMovesLeftForConstraint((Constraint)i);
		}
	}
	
	/// <summary>
	/// Any count at or below zero shows a blank label.
	/// </summary>
	private void UpdateMovesLeftForConstraint(Constraint constraint)
	{
		int numOfMoves = currentLevel.restriction.movesAvailable[(int)constraint];
		if(numOfMoves <= 0)
		{
			movesLeftLabels[(int)constraint].text = string.Empty;
		}else
		{
			movesLeftLabels[(int)constraint].text =
				numOfMoves.ToString ();
		}
	}
	
	/// <summary>
	/// Energy messages are checked only when a move is still possible and the shot failed, so a
	/// no-moves message from CheckIfMoveAvailable comes first.
	/// </summary>
	public void SlingShotMoveComplete(bool successful)
	{
		bool canMove = CheckIfMoveAvailable();
		if(canMove && !successful)
			CheckIfAllEnergyUsed();
	}
	
	/// <summary>
	/// Values are rounded to one decimal by scaling by ten: 12.34 becomes 123.4, rounds to 123, and
	/// gives 12.3. A limit shows as "of" only when it is zero or more. Before a level loads, all
	/// three totals read zero.
	/// </summary>
	public void UpdateEnergyStats()
	{
		string s;
		float heat = 0;
		float work = 0;
		float total = 0;
		if(currentLevel!=null)
		{
			heat = Mathf.Round(Singleton<GameStatus>.Instance.TotalHeat*10)/10;
			work = Mathf.Round(Singleton<GameStatus>.Instance.TotalWork*10)/10;
			total = heat + work;
		}
		
		s = "Heat:  "+(heat).ToString("N1");
		if(currentLevel!=null)
		if (currentLevel.restriction.maxHeat >= 0)
		{
			s = s + " of "+currentLevel.restriction.maxHeat.ToString("N1");
		}
		s = s + " kJ/kg\n";
		s = s + "Work:  "+(work).ToString("N1");
		if(currentLevel!=null)
		if (currentLevel.restriction.maxWork >= 0)
		{
			s = s + " of "+currentLevel.restriction.maxWork.ToString("N1");
		}
		s = s + " kJ/kg\n";
		s = s + "Total:  "+(total).ToString("N1");
		if(currentLevel!=null)
		if (currentLevel.restriction.maxEnergy >= 0)
		{
			s = s + " of "+currentLevel.restriction.maxEnergy.ToString("N1");
		}
		s = s + " kJ/kg";
		Singleton<GameStatus>.Instance.SetEnergyTotalsLabelText(s);
	}
	
	/// <summary>
	/// The move shown is the one about to be made: 0 made of 3 shows "Move: 1 of 3". The goal
	/// counter appears only for ordered levels with more than one goal. The current goal's position
	/// appears for ordered levels or single-goal levels.
	/// </summary>
	public void UpdateLevelStats() {
		string levelLabelString = "Move: ";
		levelLabelString = levelLabelString + (currentLevel.restriction.movesMade+1);
		if(currentLevel.restriction.maxMoves >= 0)
		{
			levelLabelString = levelLabelString + " of " + currentLevel.restriction.maxMoves;
		}
		levelLabelString = levelLabelString + "\n";
		
		bool noCorrectGoal = currentLevel.correctGoal < 0;
		
		if(noCorrectGoal&&currentLevel.goals.Count > 1)
		{
			levelLabelString = levelLabelString + "Goal: " + (currentGoalIndex+1) + " of " + currentLevel.goals.Count + "\n";
		}
		
		if(noCorrectGoal || currentLevel.goals.Count == 1)
		{
			levelLabelString = levelLabelString + "Current Goal: \n" + 
					ThermoMath.ThermoPointToString(Singleton<GameStatus>.Instance.GetGoalPosition(currentGoalIndex));
		}
		
		Singleton<GameStatus>.Instance.SetLevelLabelText(levelLabelString);
	}
	
	/// <summary>
	/// Remaining amount of the selected energy type, capped by the total left. Example: maxWork 50
	/// with 20 work done, and maxEnergy 40 with 15 heat done, gives min(30, 5) = 5. A negative
	/// limit returns float.MaxValue, and the result can go below zero after an overshoot.
	/// </summary>
	public float CurrentEnergyAvailable() {
		if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.work){
			if(currentLevel.restriction.maxWork < 0)
				return float.MaxValue;
			else
				return Mathf.Min(currentLevel.restriction.maxWork - Singleton<GameStatus>.Instance.TotalWork, TotalEnergyRemaining());
		}else
		{
			if(currentLevel.restriction.maxHeat < 0)
				return float.MaxValue;
			else
				return Mathf.Min(currentLevel.restriction.maxHeat - Singleton<GameStatus>.Instance.TotalHeat, TotalEnergyRemaining());
		}
	}
	
	/// <summary>
	/// A negative maxEnergy means no total cap.
	/// </summary>
	public float TotalEnergyRemaining() {
		if(currentLevel.restriction.maxEnergy < 0)
			return float.MaxValue;
		else
			return currentLevel.restriction.maxEnergy - (Singleton<GameStatus>.Instance.TotalHeat + Singleton<GameStatus>.Instance.TotalWork);
	}
	
	/// <summary>
	/// Strict less-than means reaching the limit exactly counts as used up, and a limit of 0 allows
	/// no heat at all.
	/// </summary>
	private bool HeatAvailable() {
		return Singleton<GameStatus>.Instance.TotalHeat < currentLevel.restriction.maxHeat || currentLevel.restriction.maxHeat < 0;
	}

	private bool WorkAvailable() {
		return Singleton<GameStatus>.Instance.TotalWork < currentLevel.restriction.maxWork || currentLevel.restriction.maxWork < 0;
	}
	
	/// <summary>
	/// RecheckAllConstraints also refreshes constraint visibility and zeroes exhausted ones. Only
	/// one message is shown, in the order below. The "All Moves Used" title is matched in
	/// DismissNode to restart the level, so its text must stay the same.
	/// </summary>
	public bool CheckIfMoveAvailable()
	{
		bool moreMovesAvailable = RecheckAllConstraints();
		bool currentConstraintAvailableForMove;
		currentConstraintAvailableForMove = CheckMove(Singleton<GameStatus>.Instance.CurrentConstraint);
		// Only chooses which message is shown.
		bool noConstraintSelected = (Singleton<GameStatus>.Instance.CurrentConstraint == Constraint.unknown);
		
		
		if(!moreMovesAvailable || !currentConstraintAvailableForMove)
		{
			if(ThermoEvents.GameStatusConstraintClick != null 
				&& Singleton<GameStatus>.Instance.CurrentConstraint != Constraint.unknown)
				ThermoEvents.GameStatusConstraintClick(Constraint.unknown);
		}
		
		if(!moreMovesAvailable)
		{
			ShowNode(new Node("All Moves Used",
				"You have used all the available moves allowed in this level."));
		}
		else if (noConstraintSelected)
		{
			ShowNode(new Node("Select a Constraint",
				"You must select a constraint before moving."));
		}
		else if (!currentConstraintAvailableForMove)
		{
			ShowNode(new Node("All Moves of Constraint Used",
				"You have used up all the available "+ThermoEnums.ConstraintToString(prevConstraint)+" moves allowed in this level."));
		}
		
		
		return moreMovesAvailable && currentConstraintAvailableForMove;
	}
	
	/// <summary>
	/// Only the first matching case shows a message. With maxEnergy 100 and 60 heat plus 40 work
	/// used, "All Energy Used" is shown even if heat is also out.
	/// </summary>
	public void CheckIfAllEnergyUsed()
	{
		if(TotalEnergyRemaining() <= 0)
		{
			ShowNode(new Node("All Energy Used",
			                  "You have exceeded the total allowable amount of energy to use in this level."));
		}
		else if(!HeatAvailable() && !WorkAvailable())
		{
			ShowNode(new Node("All Heat and Work Used",
			                  "You have exceeded the allowable amount of heat and work to use in this level."));
		}else if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.heat && !HeatAvailable())
		{
			ShowNode(new Node("Too Much Heat",
			                  "You have exceeded the allowable amount of heat energy to use in this level."));
		}else if(Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.work && !WorkAvailable())
		{
			ShowNode(new Node("Too Much Work",
			                  "You have exceeded the allowable amount of work energy to use in this level."));
		}
	}

	/// <summary>
	/// A constraint found unusable has its count set to 0, and it stays there until LoadLevel
	/// resets the restriction.
	/// </summary>
	private bool RecheckAllConstraints()
	{
		bool anyConstraintAvailable = false;
		for(int i = 0; i < 5; i ++)
		{
			bool available = CheckMove((Constraint)i);
			Singleton<GameStatus>.Instance.SetConstraintVisibility((Constraint)i,
				available?(i==(int)(Singleton<GameStatus>.Instance.CurrentConstraint)?
				ThermoUIObjectVisibility.selected:
				ThermoUIObjectVisibility.unselected)
				: ThermoUIObjectVisibility.invisible);
			anyConstraintAvailable = anyConstraintAvailable || available;
			if(!available)
			{
				currentLevel.restriction.movesAvailable[i] = 0; 
				UpdateMovesLeftForConstraint((Constraint)i);
			}
		}
		return anyConstraintAvailable;
	}
	
	/// <summary>
	/// Called when an energy type toggle is refused; any current constraint other than volume gets
	/// the entropy message.
	/// </summary>
	public void AttemptedToToggleEnergyWithLimitedConstraint()
	{
		if(Singleton<GameStatus>.Instance.CurrentConstraint == Constraint.volume)
			ShowNode(new Node("Invalid Energy Type",
			"You cannot do work on a system with constant volume."));
		else
			ShowNode(new Node("Invalid Energy Type",
			"You cannot change heat on a system with constant entropy."));
		
	}
	
	/// <summary>
	/// Only one prompt is on screen at a time; later ones wait in nodeQueue, first in, first out.
	/// </summary>
	private void ShowNode(Node node) {
		if(showingNode)
			{nodeQueue.Enqueue(node);}
		else {
			showingNode = true;
			shownNode = node;
			nodePrefabScript.SetUpWithNodeAndDisplay(node);
		}
	}
	
	/// <summary>
	/// Clearing panComplete lets the next scripted node run its own camera move before showing.
	/// </summary>
	public void DismissNode() {
		showingNode = false;
		panComplete = false;
		
		nodePrefabScript.gameObject.SetActive(showingNode);
		
		// Scripted level prompts move along their chain when the dismissed prompt is theirs; queued
		// messages are shown only when no level prompt is running.
		if (currentNode != null && shownNode == currentNode)
			currentNode = currentNode.nextNode;
		else if(nodeQueue.Count>0)
			ShowNode(nodeQueue.Dequeue());
		// Every move used and no goal reached: the level starts again.
		else if(levelState == LevelState.LevelPlaying && shownNode.title == "All Moves Used")
			LoadLevel();
	}
	#endregion
}
