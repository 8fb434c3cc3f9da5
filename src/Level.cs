using UnityEngine;
using System.Collections.Generic;

public class Level
{
	/// <summary>
	/// Set only through SetGoalNodes, which checks the count against goals.
	/// </summary>
	public List<Node> goalNodes{get; private set;}
	
	public Vector2 ballStartingPoint;
	
	public Vector3 cameraStartingPoint;
	
	public string title;
	
	public string description;
	
	public GameType gameType;
	public Restriction restriction;
	
	//the first node in the game, presented automatically at level start
	public Node initialNode;

	public int correctGoal;
	
	//an array of goals - represented by exact pressure|volume coordinates in pixel space
	public List<Goal> goals;
	
	public bool goalsVisible = true;
	
	public void SetGoalNodes(List<Node> nodes)
	{
		// The count check is skipped when correctGoal is negative.
		if(nodes.Count != goals.Count && correctGoal >= 0)
		{
			throw new UnityException("There must be one next node for every goal.");
		}
		goalNodes = nodes;
	}

	//the tool to use in this level
	public Tool tool;
}
