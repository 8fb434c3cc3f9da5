using UnityEngine;

/// <summary>
/// The shared state of a move in the tutorial world, on the Globals object.
/// </summary>
public class GlobalValues : MonoBehaviour {
	// Where the ball is on the surface, updated after each move
	public ThermoPoint currentPosition;
	// World position of the current goal
	public Vector3 previousGameEndPoint;
	// The line the next move follows
	public Constraint_Line selectedConstraint;
	// Name of the active club button's object, empty for none
	public string selectedClub = string.Empty;
	// Whether the club in use adds work rather than heat
	public bool isWork;
	// Whether the hit button takes input; off while a move runs
	public bool enableHit = true;
}
