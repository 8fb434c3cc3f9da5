/// <summary>
/// Shared enumerations and one interface used across the game. They cover where a prompt sits and
/// which arrow it shows, the kinds of constraint and constraint line, heat and work selection, the
/// energy control type, game and level types, the UI objects and their visibility, and
/// thermodynamic regions. Several enums carry explicit numbers because other code uses them as
/// array indexes or sends them as ints. ThermoCalc is the contract for property calculations: most
/// members take two doubles and return a third, and getRegion sorts a state into a REGION.
/// </summary>
public enum PromptLocation
{
	topLeft,
	topMiddle,
	topRight,
	middleLeft,
	middle,
	middleRight,
	bottomLeft,
	bottomMiddle,
	bottomRight
}

/// <summary>
/// Enumeration that define which arrow is displayed next to the prompt
/// </summary>
public enum ArrowOrientation
{
	right,
		left,
		up,
		down,
		none
}

// Change for graphic display of constraints
public enum constraint_drawtype { FullLine, HalfLine, PrettyLine };

/// <summary>
/// Restriction indexes its five-entry moves array with (int) of this value, so only temperature
/// through internalEnergy (0 to 4) have a slot there; Restriction.MoveAvailable returns false for
/// unknown before indexing.
/// </summary>
public enum Constraint
{
	temperature = 0,
		volume = 1,
		pressure = 2,
		internalEntropy = 3,
		internalEnergy = 4,
		internalEnthalpy = 5,
		polytropic = 6,
		unknown = 7 //never include this in an array of constraints
}

public enum ConstraintLines
{
	PosTemperature,
		NegTemperature,
		PosVolume,
		Negvolume,
		PosPressure,
		NegPressure,
		PosEntropy,
		NegEntropy,
		PosInternalEnergy,
		NegInternalEnergy,
}

/// <summary>
/// count equals the number of selections declared before it, heat and work.
/// </summary>
public enum EnergySelection
{
	heat = 0,
	work = 1,
	count = 2
}

/// <summary>
/// Sent as an int through ThermoEvents.UITypeChange; ThrottleContoller.ChangeThrottleType reads 1 as
/// the throttle, 3 as no energy control and any other value as the slingshot.
/// </summary>
public enum EnergyControllerType
{
	/// <summary>
	/// The values are declared out of numeric order; none is 3, not 0.
	/// </summary>
	none = 3,
	throttle = 1,
	slingshot = 2
}

public enum GameType
{
	Golfing = 0,
	Driving = 1
}


//ENUMS
public enum leveltype
{
	newLevel,
	redoLevel
}

public enum clubtypes
{
	notype,
	heat,
	work
};
public enum quadrant
{
	I,
	II,
	III,
	IV
};
public enum ThermoUIObject
{
	/// <summary>
	/// NO_OBJECT is -1, so positionLabel starts at 0 and size ends up as 20, the number of entries
	/// from positionLabel through screen.
	/// </summary>
	NO_OBJECT = -1,
	positionLabel,
	miniMap,
	levelLabel,
	throttleControl,
	slingShotControl,
	energyTotalsLabel,
	temperatureButton,
	volumeButton,
	pressureButton,
	internalEntropyButton,
	internalEnergyButton,
	thermoBall,
	thermoPrompt,
	thermoSelectionButton1,
	thermoSelectionButton2,
	thermoSelectionButton3,
	thermoSelectionButton4,
	thermoSelectionButtonAny,
	energyTypeButton,
	screen,
	size
}

public enum ThermoUILabels
{
	positionLabel,
	levelHeaderLabel,
	levelLabel,
	energyTotalsLabel
}

public enum ThermoUIObjectVisibility
{
	invisible,
	inactive,
	unselected,
	selected
}

public enum WebErrorCode
{
	None,
	Error
}

namespace ConsoleApplication1
{
    public enum TurnDirection
    {
        Left ,
        Right
    }

    public enum ENERGY_TYPE
    {
        HEAT = 0,
        WORK = 1
    }

    public enum area
    {
        VAPOR_DOME,
        SUPER_HEATED_VAPOR,
        SUPER_COOLED_LIQUID,
        SATURATED_LIQUID,
        SATURATED_VAPOR ,
        UNKNOWN 
    }

    public enum MoveDirection
    {
        T_Up,
        T_Down,
        V_Up,
        V_Down
    } //Used when going down the saturated vapor or saturated liquid lines

    /// <summary>
    /// The explicit values run from 0 to 4, with UNKNOWN last.
    /// </summary>
    public enum REGION{
        LIQUID = 0,
        TWO_PHASE = 1,
        SUPERHEATED_VAPOR = 2,
        SUPER_CRITICAL = 3,
        UNKNOWN = 4
    }

    /// <summary>
    /// VLOT and VVOT take only a temperature; getRegion accepts either a KnownPoint_JP or a
    /// temperature, volume and pressure.
    /// </summary>
    public interface ThermoCalc
    {
        double VOTP(double temp, double pressure);
        double VOTS(double temp, double entropy);
        double VOTH(double temp, double enthalpy);
        double TOVS(double volume, double entropy);
        double TOVP(double volume , double pressure);
        double TOVH(double volume , double enthalpy);
        double POTV(double temp , double volume);
        double UOTV(double temp , double volume);
        double HOTV(double temp , double volume);
        double SOTV(double temp , double volume);
        double TOVU(double volume , double internalEnergy);
        double VOTU(double temp , double internalEnergy);
        double VLOT(double temp);
        double VVOT(double temp);
        REGION getRegion(KnownPoint_JP point); 
        REGION getRegion(double t,double v, double p);
           
    }
}
//ENUMS
