/*
 * Holds one goal's target point as a two-dimensional vector.
 */
using UnityEngine;

public class Goal
{
	public Vector2 goalLocation;

	public Goal(Vector2 g)
	{
		goalLocation = g;
	}
}
