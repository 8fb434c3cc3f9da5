/*
 * Supplies display titles for Constraint values through one static lookup; nothing from the
 * MonoBehaviour base is used.
 */
using UnityEngine;

public class ThermoEnums : MonoBehaviour
{

	

	/// <summary>
	/// Takes a constraint and outputs the appropriate title for it.
	/// </summary>
	public static string ConstraintToString(Constraint constraint)
	{
		switch(constraint)
		{
		case Constraint.temperature:
			return "Constant Temperature";
		case Constraint.volume:
			return "Constant Volume";
		case Constraint.pressure:
			return "Constant Pressure";
		case Constraint.internalEnergy:
			return "Constant Internal Energy";
		case Constraint.internalEnthalpy:
			return "Constant Enthalpy";
		case Constraint.internalEntropy:
			return "Constant Entropy";
		case Constraint.polytropic:
			return "Polytropic";
		// Any value outside the seven handled cases gets this placeholder title.
		default:
			return "FAILURE";
		}
	}
}
