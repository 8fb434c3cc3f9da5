/*
 * A Node is one step in a chain of on-screen prompts. It holds the title, text, placement, arrow,
 * camera settings and the UI event that dismisses it. Callers configure it through the Set methods
 * and then link it with SetNextNodes. A node without options links to exactly one successor. A
 * node with options links to one successor per option, and NextNodeAtIndexSelected picks one.
 */
using UnityEngine;

public class Node{

	public Node(string aTitle, string aText)
	{
		title = aTitle;
		text = aText;

		// Defaults: no options, no camera move, centred, no arrow, and dismissed by a tap on the
		// screen.
		options = null;

		cameraUsed = false;
		nodeLocation = PromptLocation.middle;
		arrowOrientation = ArrowOrientation.none;
		dismissObject = ThermoUIObject.screen;
	}

	// DISPLAY DATA (could be moved to a struct)
	public string title{get; private set;}
	public string text{get; private set;}
	public string[] options{get; private set;}
	public bool allowCameraPanWhileDisplayed{get; private set;}
	public bool allowCameraZoomWhileDisplayed{get; private set;}

	public bool cameraUsed{get; private set;}
	public Vector3 cameraStart{get; private set;}
	public GameObject cameraFocus{get; private set;}
	public PromptLocation nodeLocation{get; private set;}

	public ArrowOrientation arrowOrientation{get; private set;}
	public GameObject pointedToObject {get; private set;}

	// dismissObject determines what outside-of-node event will exit this node and go to the next node
	public ThermoUIObject dismissObject{get; private set;}

	public void SetNodeLocation(PromptLocation aNodeLocation)
	{
		nodeLocation = aNodeLocation;
	}

	public void SetDismissObject(ThermoUIObject aDismissObject)
	{
		dismissObject = aDismissObject;
	}

	/// <summary>
	/// This also switches dismissal to any selection button, so a later SetDismissObject call
	/// overrides it.
	/// </summary>
	public void SetNodeOptions(params string[] aOptions)
	{
		options = aOptions;
		dismissObject = ThermoUIObject.thermoSelectionButtonAny;
	}

	public void SetCameraMovement(Vector3 newCameraPosition, GameObject aCameraFocus)
	{
		cameraUsed = true;
		cameraStart = newCameraPosition;
		cameraFocus = aCameraFocus;
	}

	public void SetAllowCameraPanWhileDisplayed()
	{
		allowCameraPanWhileDisplayed = true;
	}

	public void SetAllowCameraZoomWhileDisplayed()
	{
		allowCameraZoomWhileDisplayed = true;
	}

	public void SetArrowPosition(ArrowOrientation aArrowOrientation, GameObject aPointedToObject)
	{
		arrowOrientation = aArrowOrientation;
		pointedToObject = aPointedToObject;
	}

	private Node[] nextNodes;
	public Node nextNode;

	// NODE MOVEMENT
	public void SetNextNodes(Node[] nodes)
	{
		// Example: three options require three nodes; no options require exactly one. Any other
		// count throws before nextNodes changes.
		if( (options == null && nodes.Length != 1) ||
		    (options != null && options.Length != nodes.Length))
		    {
		    	throw new UnityException("There must be one next node for each option given or a single next node if no answers are given.");
		    }

		nextNodes = nodes;

		// With a single successor nextNode is set at once. With several it stays unchanged until
		// NextNodeAtIndexSelected runs.
		if(nextNodes.Length == 1)
		nextNode = nextNodes[0];

	}

	public bool MultipleOptions()
	{
		// A single option does not count as multiple.
		return options != null && options.Length > 1;
	}

	public bool LastNode()
	{
		// Stays true until SetNextNodes has been called.
		return nextNodes == null;
	}

	public void NextNodeAtIndexSelected(int index)
	{
		// The index must lie within the array given to SetNextNodes, and that call must come
		// first.
		nextNode = nextNodes[index];
	}

}
