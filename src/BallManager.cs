using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ConsoleApplication1;

/// <summary>
/// Makes the moves of the tutorial world: the ball travels along the selected line by the amount the
/// energy button gives, as heat or as work, and when it stops MoveComplete says whether it stopped
/// in the goal.
/// </summary>
public class BallManager : MonoBehaviour {
	public delegate void MoveCompleteHandler(bool goalReached);
	public static event MoveCompleteHandler MoveComplete;

	public TrailRenderer ballTrail;
	// 1 while the tutorial's rules apply
	public int inTutorial;
	// Seconds the ball takes for a move
	public float moveTime = 2f;

	private GlobalValues globalVals;
	private GraphManager graphManager;
	private ConstraintManager constraintManager;
	private float trailTime;

	void Start () {
		globalVals = GetComponent<GlobalValues>();
		graphManager = GetComponent<GraphManager>();
		constraintManager = GetComponent<ConstraintManager>();
		trailTime = ballTrail.time;
		Button_EnergyHit.buttonClickWithAmount += MakeMove;
	}

	void OnDestroy () {
		Button_EnergyHit.buttonClickWithAmount -= MakeMove;
	}

	private void MakeMove(float amount) {
		StartCoroutine(Move(globalVals.selectedConstraint, amount));
	}

	private IEnumerator Move(Constraint_Line line, float amount) {
		GameObject ball = constraintManager.current_ball;
		Vector3 origin = graphManager.tpvOrigin.transform.position;
		ENERGY_TYPE energy = globalVals.isWork ? ENERGY_TYPE.WORK : ENERGY_TYPE.HEAT;
		// "+" lines are named by heat; along constant T, P or U adding heat is taking work away
		string letter = line.constraint_name.Substring(0, 1);
		float sign = line.constraint_name.EndsWith("+") ? 1f : -1f;
		if (globalVals.isWork && (letter == "T" || letter == "P" || letter == "U"))
			sign = -sign;
		ThermoPoint start = ThermoMath.RealPointToThermoPoint(ball.transform.position, origin);
		// ThermoMath takes a strength of exactly -1 for "the whole line, no move": a 1 kJ/kg move
		// the other way goes a billionth of a kJ/kg short of it
		double strength = sign * amount == -1f ? -0.999999999 : sign * amount;
		ThermoMath.GetConstraintPath(line.pathType, strength, energy, ball.transform.position, origin);
		List<Vector3[]> segments = ThermoMath.pathForItweenAnimation;

		// The trail is cleared with a negative time; it draws again from here
		if (ballTrail.time < 0f)
			ballTrail.time = trailTime;
		float[] lengths = segments.ConvertAll<float>(PathLength).ToArray();
		float length = 0f;
		foreach (float l in lengths)
			length += l;
		for (int i = 0; i < segments.Count; i++) {
			Vector3[] segment = segments[i];
			float time = length > 0f ? moveTime * lengths[i] / length : 0f;
			if (time > 0f) {
				iTween.MoveTo(ball, iTween.Hash("path", segment, "time", time, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(time);
				// Its clock may be a hair short: stopped, it cannot put the ball back a frame later
				iTween.Stop(ball);
			}
			ball.transform.position = segment[segment.Length - 1];
		}
		// Lets the goal's trigger see where the ball stopped
		yield return new WaitForFixedUpdate();

		globalVals.currentPosition = ThermoMath.RealPointToThermoPoint(ball.transform.position, origin);
		DataCollection.LogPlayerAction(new ADAGolfPlayerMove(start, globalVals.currentPosition, line.constraint_name, globalVals.isWork ? "Work" : "Heat", amount));
		globalVals.enableHit = true;
		if (MoveComplete != null)
			MoveComplete(ball.GetComponent<BallBehaviour>().insideTarget);
	}

	private float PathLength(Vector3[] path) {
		float length = 0f;
		for (int i = 1; i < path.Length; i++)
			length += Vector3.Distance(path[i - 1], path[i]);
		return length;
	}
}
