/*
 * Builds, when constructed, the ordered list of Level objects that LevelManager reads by index
 * with level() and counts with levelCount(). Each level is filled in field by field: ball and
 * camera start points, game type, a Restriction, goals, correctGoal and Tool flags. Each also gets
 * a chain of Node prompts linked through SetNextNodes, some with camera moves and option buttons.
 * The same Level instances are returned on every call, so LevelManager resets their restriction on
 * each load.
 */
using UnityEngine;
using System.Collections.Generic;

// This is the class that makes up the sections of levels. This will most likely
// be the only thing that needs to be changed in order to create more levels.
public class LevelsList {
	
	/// <summary>
	/// List order is play order; index 0 is loaded first.
	/// </summary>
	private List<Level> levels;
	
	/// <summary>
	/// Nodes take Singleton&lt;GameStatus&gt;.Instance.Ball, and goal focus objects need a scene
	/// object named ThermoSurface. Building the list therefore touches the scene, and the
	/// GameStatus getter creates an instance if none exists yet.
	/// </summary>
	public LevelsList() {
		// Set up the list.
		levels = new List<Level> ();
		InstantiateLevels ();
	}
	
	// Return a specific level.
	public Level level(int levelNumber) {
		// No range check; an index outside the list makes the List indexer throw.
		return levels [levelNumber];
	}
	
	public int levelCount() {
		return levels.Count;
	}
	
	// Here we will do all of the level instantiation. Add as many levels as you like
	// in the order that you would like them to show up.
	private void InstantiateLevels() {
		// Some default levels.
		levels = new List<Level> ();

		Level tempLevel;
		Node tempNode;
		Node tempNode1;
		Node tempNode2;
		
		tempLevel = new Level();
		tempLevel.ballStartingPoint = new Vector2(100f, 100f);
		tempLevel.cameraStartingPoint = new Vector3(-25f, 3f, -15f);
		tempLevel.title = "Temperature Basics";
		tempLevel.description = "This level is to help teach you the direction of increasing temperature.";
		tempLevel.gameType = GameType.Golfing;
		tempLevel.restriction = new Restriction(-1,2,1,0,0,2,1600,-1,-1);
		tempLevel.goals = new List<Goal>();
		tempLevel.goals.Add(new Goal(new Vector2(500f, 0.1f)));
		tempLevel.goals.Add(new Goal(new Vector2(999f, 1000f)));
		tempLevel.goals.Add(new Goal(new Vector2(0.1f, 5000f)));
		// A correctGoal of 0 or more makes this a choice level: reaching any goal ends it with the
		// goal node at that goal's index, so index 1 is the "Correct" node.
		tempLevel.correctGoal = 1;
		
		// intro
		Node introNode = new Node(tempLevel.title, tempLevel.description);
		introNode.SetNodeLocation(PromptLocation.middle);
		
		// moves
		Node movesNode = new Node("Basic Moves", 
			"Move Along By Accelerating Along Lines");
		// Before this prompt shows, the camera pans to the given point looking at the ball.
		movesNode.SetCameraMovement(new Vector3(-47, 9, -16),Singleton<GameStatus>.Instance.Ball);
		
		// y/n check
		Node yesNoNode = new Node("Got It?", "Do you understand the moves?");
		// The next-node array set for this node lists correctYes then movesNode, in the same order
		// as the options Yes and No.
		yesNoNode.SetNodeOptions("Yes","No");
		Node correctYes = new Node("Great", 
			"Now find the goal that is at the highest temperature.");
		
		// link nodes
		tempLevel.initialNode = introNode;
		// The last node in the array gets no link from ConnectNodesLinearly, so yesNoNode's own
		// next nodes are set right after.
		ConnectNodesLinearly(new Node[] {introNode, movesNode, yesNoNode});
		yesNoNode.SetNextNodes(new Node[]{correctYes, movesNode});

		// goal nodes
		Node goal1Node = new Node("Incorrect", 
			"This point is not at the highest temperature. It is at the lowest volume.");
		Node goal2Node = new Node("Correct", "This point is at the highest temperature.");
		Node goal3Node = new Node("Incorrect", "This point is at the lowest temperature.");
		
		Node whichGoalNode = new Node("Hmm...", "Which was the correct goal?");
		whichGoalNode.SetNodeOptions("Goal 1", "Goal 2", "Goal 3");
		
		List<Node> goalNodesList = new List<Node>();
		goalNodesList.Add(goal1Node);
		goalNodesList.Add(goal2Node);
		goalNodesList.Add(goal3Node);
		// Goal nodes must line up with the goals list: goal1Node for goals[0], goal2Node for
		// goals[1], goal3Node for goals[2].
		tempLevel.SetGoalNodes(goalNodesList);
		
		// Wrong goals lead to the question, whose three options lead back to the three goal nodes;
		// no next nodes are set for goal2Node here.
		goal1Node.SetNextNodes(new Node[]{whichGoalNode});
		goal3Node.SetNextNodes(new Node[]{whichGoalNode});
		whichGoalNode.SetNextNodes(goalNodesList.ToArray());
		
		tempLevel.tool = new Tool(
				true,
				true, 
				true,
				true,
				true,
				true, 
				true, 
				true);
		
		levels.Add (tempLevel);
		
		
		
		tempLevel = new Level();
		tempLevel.ballStartingPoint = new Vector2(50.53f, 11.41f);
		tempLevel.cameraStartingPoint = new Vector3(-25.0221f,3.010525f,-9.067089f);
		tempLevel.title = "Boil Away!";
		tempLevel.description = "You will be converting a mixture of liquid and vapor (a 2-phase mixture) " +
				"to pure water vapor.";
		tempLevel.gameType = GameType.Driving;
		// Volume moves only, with a heat limit and none for work.
		tempLevel.restriction = new Restriction(0,-1,0,0,0,1,100000000,0,-1);
		tempLevel.goals = new List<Goal>();
		tempLevel.goals.Add(new Goal(new Vector2(250.53f, 11.41f)));
		tempLevel.correctGoal = -1;

		// intro
		introNode = new Node(tempLevel.title, tempLevel.description);
		introNode.SetCameraMovement(new Vector3(-15.91957f,7.067447f,-23.14844f), Singleton<GameStatus>.Instance.Ball);
		
		tempNode1 = new Node("This is You", "You will be controlling this small sphere.");
		tempNode1.SetCameraMovement(new Vector3(-25.0221f,3.010525f,-9.067089f),Singleton<GameStatus>.Instance.Ball);
		tempNode1.SetNodeLocation(PromptLocation.middleRight);
		tempNode1.SetAllowCameraPanWhileDisplayed();
		tempNode1.SetAllowCameraZoomWhileDisplayed();
		
		tempNode2 = new Node("This is the Goal", 
			"You want to move the sphere into this rotating goal.");
		tempNode2.SetCameraMovement(new Vector3(-23.0221f,3.010525f,-12.067089f), 
			CreateFakeGameObjectFromGoal(tempLevel.goals[0])
			);
		tempNode2.SetNodeLocation(PromptLocation.middleLeft);
		tempNode2.SetAllowCameraPanWhileDisplayed();
		tempNode2.SetAllowCameraZoomWhileDisplayed();
		
		tempNode = new Node("Great", 
			"Now find the goal that is at the lowest volume.");
		
		// link nodes
		tempLevel.initialNode = introNode;
		
		// goal nodes
		goal3Node = new Node("Correct", "This point is at the lowest volume.");
		
		goalNodesList = new List<Node>();
		goalNodesList.Add(goal3Node);
		tempLevel.SetGoalNodes(goalNodesList);
		
		tempLevel.tool = new Tool(
				true,
				true, 
				true,
				true,
				true,
				true, 
				true, 
				true);
		
		
		tempLevel = new Level();
		tempLevel.ballStartingPoint = new Vector2(250.53f, 11.41f);
		tempLevel.cameraStartingPoint = new Vector3(-25.0221f,3.010525f,-9.067089f);
		tempLevel.title = "In Order!";
		tempLevel.description = "Do a loop!";
		tempLevel.gameType = GameType.Driving;
		// Five goals whose first and last share a location. With correctGoal -1 they must be
		// reached in order, ending back at the starting corner, and LevelManager turns goal 0 off
		// when the last goal becomes current.
		tempLevel.restriction = new Restriction(-1,-1,-1,0,0,-1,-1,-1,-1);
		tempLevel.goals = new List<Goal>();
		tempLevel.goals.Add(new Goal(new Vector2(750.53f, 11.41f)));
		tempLevel.goals.Add(new Goal(new Vector2(20.53f, 11.41f)));
		tempLevel.goals.Add(new Goal(new Vector2(20.53f, 999.41f)));
		tempLevel.goals.Add(new Goal(new Vector2(750.53f, 999.41f)));
		tempLevel.goals.Add(new Goal(new Vector2(750.53f, 11.41f)));
		tempLevel.correctGoal = -1;

		// intro
		introNode = new Node(tempLevel.title, tempLevel.description);
		introNode.SetCameraMovement(new Vector3(-15.91957f,7.067447f,-23.14844f), Singleton<GameStatus>.Instance.Ball);
		
		// link nodes
		tempLevel.initialNode = introNode;
		
		// goal nodes
		goal3Node = new Node("Loop Done", "Way to finish the Loop!.");
		
		goalNodesList = new List<Node>();
		goalNodesList.Add(goal3Node);
		tempLevel.SetGoalNodes(goalNodesList);
		
		tempLevel.tool = new Tool(
				true,
				true, 
				true,
				true,
				true,
				true, 
				true, 
				true);
		
		levels.Add (tempLevel);
		
		tempLevel = new Level();
		tempLevel.ballStartingPoint = new Vector2(95.35f, 0.17f);
		tempLevel.cameraStartingPoint = new Vector3(-37.72515f, 5.452895f, -9.252916f);
		tempLevel.title = "Constant Pressure";
		tempLevel.description = "Learn the shape of the constant pressure line by moving to the goal with the highest temperature.";
		tempLevel.gameType = GameType.Driving;
		tempLevel.restriction = new Restriction(-1,0,-1,0,0,-1,-1,-1,-1);
		tempLevel.goals = new List<Goal>();
		tempLevel.goals.Add(new Goal(new Vector2(324.28f, 3.21f)));
		tempLevel.goals.Add(new Goal(new Vector2(95.35f, 0.005f)));
		tempLevel.goals.Add(new Goal(new Vector2(95.35f, 0.025f)));
		// The "That's it" node belongs to goals[0], the goal this choice level treats as correct.
		tempLevel.correctGoal = 0;
		
		// intro
		introNode = new Node(tempLevel.title, tempLevel.description);
		introNode.SetNodeLocation(PromptLocation.middle);
		
		// link nodes
		tempLevel.initialNode = introNode;
		
		// goal nodes
		goal1Node = new Node("That's it", "Hopefully you noticed the way the pressure line curves toward higher tempts once you enter the super heated region.");
		goal2Node = new Node("Not Quite", "You are moving the wrong way! Liquid is lower in themperature than where you started.");
		goal3Node = new Node("Not Quite", "Stopping here didn't change the temperature at all!");
		
		goalNodesList = new List<Node>();
		goalNodesList.Add(goal1Node);
		goalNodesList.Add(goal2Node);
		goalNodesList.Add(goal3Node);
		tempLevel.SetGoalNodes(goalNodesList);
		
		tempLevel.tool = new Tool(
				false,
				false, 
				true,
				true,
				true,
				true, 
				true, 
				true);
		
	}
	
	/// <summary>
	/// Each node except the last gets the following node as its only next node; an array of zero or
	/// one nodes links nothing.
	/// </summary>
	private void ConnectNodesLinearly(Node[] nodes)
	{
		for(int i = 0; i < nodes.Length-1;i++)
		{
			nodes[i].SetNextNodes(new Node[] { nodes[i+1] });
		}
	}
	
	/// <summary>
	/// Each call adds a new empty GameObject to the scene, placed by converting the goal's 2D
	/// location relative to ThermoSurface's position. GameObject.Find returns null when no
	/// ThermoSurface exists, and reading its transform then throws.
	/// </summary>
	private GameObject CreateFakeGameObjectFromGoal(Goal goal)
	{
		GameObject fakeGoalObject = new GameObject();
		fakeGoalObject.transform.position = ThermoMath.ThermoPointToRealPoint(goal.goalLocation, 
			GameObject.Find("ThermoSurface").transform.position);
		return fakeGoalObject;
	}
}
