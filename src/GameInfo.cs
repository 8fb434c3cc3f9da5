/// <summary>
/// Holds static game identity strings and defines the records for the data logger. These are level
/// start and end units and player action records. Each constructor fills public fields, and each
/// action sets a fixed action_name label. ADACustomObjects builds the constraint, heat/work and
/// energy records for DataCollection.LogPlayerAction.
/// </summary>
public class GameInfo
{
	public static string GAME_NAME = "Thermodynamics-Games";
	public static string SCHEMA = "ThermoGolf-09-2013";
	/// <summary>
	/// Starts empty until some code assigns a player name.
	/// </summary>
	public static string PLAYERNAME = string.Empty;
}


///////////////////////////////////////////////////////////////////
// LEVEL_START
///////////////////////////////////////////////////////////////////

public class ADALevelStart : ADAUnitStart {

	public ThermoPoint start_point;
	public ThermoPoint goal_point;
	
	public ADALevelStart(string aName, ThermoPoint aStartPoint, ThermoPoint aGoalPoint) {
		// Levels are top-level units, so parent_name is always empty.
		name = aName;
		parent_name = string.Empty;
		start_point = aStartPoint;
		goal_point = aGoalPoint;
	}
}

///////////////////////////////////////////////////////////////////
// LEVEL_END
///////////////////////////////////////////////////////////////////

public class ADALevelEnd : ADAUnitEnd {
	
	public ThermoPoint end_point;
	public ThermoPoint goal_point;
	/// <summary>
	/// Records whether the level ended at the goal as won.
	/// </summary>
	public bool level_won;
	
	public ADALevelEnd(string aName, ThermoPoint aEndPoint, ThermoPoint aGoalPoint, bool levelWon) {
		name = aName;
		parent_name = string.Empty;
		end_point = aEndPoint;
		goal_point = aGoalPoint;
		level_won = levelWon;
	}
}

///////////////////////////////////////////////////////////////////
// PLAYER_ACTION
///////////////////////////////////////////////////////////////////
public class ADAPlayerConstraintToggle : ADAPlayerAction {

	public string action_name;
	public string new_constraint;
	
	public ADAPlayerConstraintToggle(string aNewConstraint) {
		// The fixed label tells this record apart from the other action types.
		action_name = "Player Constraint Toggle";
		new_constraint = aNewConstraint;
	}
}

// Heat/Work player action.
public class ADAPlayerHeatWorkToggle : ADAPlayerAction {
	
	public string action_name;
	public string heat_or_work;
	
	public ADAPlayerHeatWorkToggle(string heatOrWork) {
		action_name = "Player Heat/Work Toggle";
		// This receives "Heat" or "Work" from ADACustomObjects.logHeatWorkChange.
		heat_or_work = heatOrWork;
	}
}

// Energy hit player action.
public class ADAPlayerEnergyToggle : ADAPlayerAction {
	
	public string action_name;
	public float new_energy;
	
	public ADAPlayerEnergyToggle(float aNewEnergy) {
		action_name = "Player Energy Toggle";
		// This holds the amount sent by Button_EnergyHit's buttonClickWithAmount event.
		new_energy = aNewEnergy;
	}
}

// [Golf Game Specific] Actualy player move.
public class ADAGolfPlayerMove : ADAPlayerAction {
	
	public string action_name;
	public ThermoPoint start_point;
	public ThermoPoint end_point;
	public string constraint_name;
	public string work_or_heat;
	public float energy_of_hit;
	
	/// <summary>
	/// Records one whole move: both end points, plus the constraint, heat-or-work choice and energy
	/// that produced it.
	/// </summary>
	public ADAGolfPlayerMove(ThermoPoint aStartPoint, ThermoPoint aEndPoint, string aConstrainName, string workOrHeat, float aEnergyOfHit) {
		action_name = "Golf Player Move";
		start_point = aStartPoint;
		end_point = aEndPoint;
		constraint_name = aConstrainName;
		work_or_heat = workOrHeat;
		energy_of_hit = aEnergyOfHit;
	}
}

// Player de-resonance.
public class ADAPlayerDeres : ADAPlayerAction {
	
	public string action_name;
	public ThermoPoint deres_point;
	
	public ADAPlayerDeres(ThermoPoint aDeresPoint) {
		action_name = "Player Deres";
		deres_point = aDeresPoint;
	}
}
