/*
 * Marks one goal on the play area: its rings take the colour of the thermodynamic region of the
 * goal's point, pulse and spin through iTween tweens, and raise GoalWasAchieved when the player's
 * ball comes to rest inside its trigger. The trigger callbacks track whether the ball is inside,
 * while BallMovementUpdate, subscribed to PlayerBallMovementChanged, records each stop and fires
 * the goal event. SetGoalNumber should run before InitAnimation and StopAnimation, because the
 * tween names and the reported goal number both come from it.
 */
using System.Collections;
using UnityEngine;

using ConsoleApplication1;

public class EndPointState : MonoBehaviour
{
	public GameObject innerRing;

	public Material liquid;
	public Material twoPhase;
	public Material superCritical;
	public Material superHeated;

	ThermoPoint currentThermoPosition;

	/// <summary>
	/// Set and cleared by the trigger callbacks, and also cleared once the goal fires, so one stop
	/// reports the goal only once.
	/// </summary>
	private bool ballIsInGoal = false;
	private int thisGoalNumber = -1;
	// The frame of the ball's last stop
	private int ballStopFrame = -1;

	/// <summary>
	/// The goal number is appended to these names so each goal's tweens can be stopped by name
	/// without touching another goal's tweens.
	/// </summary>
	private string OUTER_SCALE_ANIM = "outerScaleAnimGoal";
	private string OUTER_ROT_ANIM = "outerRotationAnimGoal";
	private string INNER_SCALE_ANIM = "innerScaleAnimGoal";
	private string INNER_ROT_ANIM = "innerRotationAnimGoal";
	
	private void Start ()
	{
		// Subscribed in Start and removed in OnDestroy so a destroyed goal stops receiving ball
		// events.
		ThermoEvents.PlayerBallMovementChanged += BallMovementUpdate;
	}

	private void OnDestroy()
	{
		ThermoEvents.PlayerBallMovementChanged -= BallMovementUpdate;
	}

	private void OnTriggerEnter(Collider otherCollider)
	{
		// Only the ball held by GameStatus counts; any other collider is ignored.
		if (otherCollider.gameObject == GameStatus.Instance.Ball)
		{
			ballIsInGoal = true;
			// A ball that stopped on the step that brought it here counts as stopping inside; the
			// trigger sees it in the frame after that stop. A ball at rest that the pulsing ring
			// grows over does not count.
			if (!GameStatus.Instance.playerBallIsMoving && Time.frameCount - ballStopFrame <= 1)
				BallMovementUpdate(false);
		}
	}

	private void OnTriggerExit(Collider otherCollider)
	{
		if (otherCollider.gameObject == GameStatus.Instance.Ball)
		{
			ballIsInGoal = false;
		}
	}

	private void BallMovementUpdate(bool isBallMoving)
	{
		// Every stop is recorded, inside the goal or not, so OnTriggerEnter can compare frames: a
		// stop at frame 100 and a trigger entry at frame 101 gives 101 - 100 = 1, which counts.
		if (!isBallMoving)
			ballStopFrame = Time.frameCount;
		if (!isBallMoving && ballIsInGoal)
		{
			if (ThermoEvents.GoalWasAchieved != null)
			{
				ThermoEvents.GoalWasAchieved(thisGoalNumber);
			}
			// Cleared so later stop events while the ball is still inside don't fire the goal
			// again until it exits and re-enters.
			ballIsInGoal = false;
		}
	}

	public void InitAnimation()
	{

		// Init Animation for outer ring
		Hashtable animParamOuterScale = new Hashtable();
		// Ping-pongs the outer ring's scale to 0.15 and back, one second each way.
		animParamOuterScale.Add("name", OUTER_SCALE_ANIM + thisGoalNumber);
		animParamOuterScale.Add("time", 1.0f);
		animParamOuterScale.Add("scale", new Vector3(0.15f, 0.15f, 0.15f));
		animParamOuterScale.Add("looptype", iTween.LoopType.pingPong);
		iTween.ScaleTo(gameObject, animParamOuterScale);
		
		Hashtable animParamOuterRot = new Hashtable();
		animParamOuterRot.Add("name", OUTER_ROT_ANIM + thisGoalNumber);
		animParamOuterRot.Add("time", 0.75f);
		animParamOuterRot.Add("Rotation", new Vector3(0.0f, 180.0f, 0.0f));
		animParamOuterRot.Add("easetype", iTween.EaseType.linear);
		animParamOuterRot.Add("looptype", iTween.LoopType.loop);
		// Loops a linear turn to 180 degrees about Y every 0.75 seconds.
		iTween.RotateTo(gameObject, animParamOuterRot);
		
		// Init Animation for Inner Ring
		Hashtable animParamInnerScale = new Hashtable();
		animParamInnerScale.Add("name", INNER_SCALE_ANIM + thisGoalNumber);
		animParamInnerScale.Add("time", 1.0f);
		animParamInnerScale.Add("scale", new Vector3(0.45f, 0.45f, 0.45f));
		animParamInnerScale.Add("looptype", iTween.LoopType.pingPong);
		iTween.ScaleTo(innerRing, animParamInnerScale);
		
		Hashtable animParamInnerRot = new Hashtable();
		animParamInnerRot.Add("name", INNER_ROT_ANIM + thisGoalNumber);
		animParamInnerRot.Add("time", 0.75f);
		animParamInnerRot.Add("Rotation", new Vector3(180.0f, 0.0f, 0.0f));
		animParamInnerRot.Add("easetype", iTween.EaseType.linear);
		animParamInnerRot.Add("looptype", iTween.LoopType.loop);
		iTween.RotateTo(innerRing, animParamInnerRot);
	}
	
	public void StopAnimation()
	{
		// Names must match those built in InitAnimation; if the goal number changed in between,
		// these stops won't find the running tweens.
		iTween.StopByName(OUTER_SCALE_ANIM + thisGoalNumber);
		iTween.StopByName(OUTER_ROT_ANIM + thisGoalNumber);
		iTween.StopByName(INNER_SCALE_ANIM + thisGoalNumber);
		iTween.StopByName(INNER_ROT_ANIM + thisGoalNumber);
	}

	public void SetGoalNumber(int goalNumber)
	{
		thisGoalNumber = goalNumber;
	}

	public void SetGoalPosition(double temperature, double volume)
	{
		currentThermoPosition = new ThermoPoint(temperature, volume);

		if (currentThermoPosition == null)
		{
			return;
		}
		
		// The region comes from the ThermoPoint built above from this temperature and volume.
		switch(currentThermoPosition.region)
		{
		case REGION.LIQUID:
			GetComponent<MeshRenderer>().material = liquid;
			break;
		case REGION.SUPER_CRITICAL:
			GetComponent<MeshRenderer>().material = superCritical;
			break;
		case REGION.SUPERHEATED_VAPOR:
			GetComponent<MeshRenderer>().material = superHeated;
			break;
		case REGION.TWO_PHASE:
			GetComponent<MeshRenderer>().material = twoPhase;
			break;
		// An unknown region leaves the current material unchanged.
		case REGION.UNKNOWN:
			break;
		default:
			break;
		}

		// The inner ring copies the outer ring's material so both show the same region colour; for
		// an unknown region it copies whatever was already set.
		innerRing.GetComponent<MeshRenderer>().material = GetComponent<MeshRenderer>().material;
	}

	public ThermoPoint GetGoalPosition()
	{
		return currentThermoPosition;
	}
}
