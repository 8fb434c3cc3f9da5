/*
 * Tracks whether the ball overlaps a trigger named EndPoint, EndPoint_S or EndPoint_U:
 * insideTarget is set on entry and cleared on exit.
 */
using UnityEngine;

	/*
	Script for determining heat/work constraints "winning"
	*/
public class BallBehaviour : MonoBehaviour
{
	public bool insideTarget;

	void OnTriggerEnter (Collider other)
	{
		if (other.name == "EndPoint" || other.name == "EndPoint_S" || other.name == "EndPoint_U") {
			insideTarget = true;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.name == "EndPoint" || other.name == "EndPoint_S" || other.name == "EndPoint_U") {
			insideTarget = false;
		}
	}

}
