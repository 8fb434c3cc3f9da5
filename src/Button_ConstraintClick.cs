/*
 * Drives one constraint button. A click looks for the Constraint_Line named by this button's
 * letter plus its current sign, selects it, makes it glow, raises constraintClickEvent and then
 * flips the sign. In each LateUpdate, only the button whose letter matches the selected constraint
 * resets the five shared labels and writes a sign into its own label. Start needs a Globals object
 * carrying GUIManager, ConstraintManager and GlobalValues.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Button_ConstraintClick : MonoBehaviour {
	
	private GUIManager guiManager;
	private ConstraintManager constraintManager;
	private GlobalValues globalVals;
	
	//ArrayList for holding UI constraint buttons to know when one is selected
	private ArrayList constraintButtons;
	
	private bool positive;
	
	public string constraint;
	
    /// <summary>
    /// Subscribers get the name of each constraint a click selects; with no subscriber the event is
    /// not raised.
    /// </summary>
    public delegate void ConstraintDataLoggerEvent(string aNewConstraint);
    public static event ConstraintDataLoggerEvent constraintClickEvent;
	
    /// <summary>
    /// Static, so every button shares it: the first matching LateUpdate of any button sets it and
    /// seeds that button's sign from the selected name.
    /// </summary>
    public static bool initialConstraintSelected = false;
	
	private UILabel currentLabel;
	public UILabel[] buttonLabels;

	private static Dictionary<string, int> cb; 
	
	void Start () {
	
		guiManager = GameObject.Find("Globals").GetComponent<GUIManager>();
		constraintManager = GameObject.Find("Globals").GetComponent<ConstraintManager>();
		
		constraintButtons = guiManager.constraintButtons;
		
		globalVals = GameObject.Find("Globals").GetComponent<GlobalValues>();
		
		currentLabel = GetComponentInChildren<UILabel>();
	}
	
	void LateUpdate(){
		//Update all labels
		if (globalVals.selectedConstraint == null) {
			return;
		}
		
		// The first character of the selected name picks the button, e.g. a selected "P+" matches
		// constraint "P".
		if(constraint != globalVals.selectedConstraint.constraint_name.Substring(0,1)){
			return;
		}
		
		if(!initialConstraintSelected)
		{
			initialConstraintSelected = true;
			// The sign is stored inverted: a selected "V+" gives positive false, and the label
			// then shows "+" through !positive.
			positive = (globalVals.selectedConstraint.constraint_name.Substring(1,1) == "+")? false: true;
		}
		
		// Resets every label to its unsigned text, so labels of other constraints lose any sign
		// before this button's label is rewritten.
		buttonLabels[0].text = "Volume(V):";
		buttonLabels[1].text = "Pressure(P):";
		buttonLabels[2].text = "Temperature(T):";
		buttonLabels[3].text = "Energy(U):";
		buttonLabels[4].text = "Entropy(S):";
		
		switch(globalVals.selectedConstraint.constraint_name.Substring(0,1)) {
		case "P":
			//The pressure should be inverted if this is false and isn't a work cycle
			//Or 'isWork' is true and positive button is true
			currentLabel.text = "Pressure(P" + (!positive && !globalVals.isWork || positive && globalVals.isWork ? "+" : "-")+ "):";
			break;
		case "V":
			// Volume and entropy ignore isWork: the shown sign is just the stored flag inverted.
			currentLabel.text = "Volume(V" + (!positive ? "+" : "-")+ "):";
			break;
		case "T":
			//Temperature uses the same sign rule as pressure
			currentLabel.text = "Temperature(T" + (!positive && !globalVals.isWork || positive && globalVals.isWork ? "+" : "-")+ "):";
			break;
		case "S":
			currentLabel.text = "Entropy(S" + (!positive ? "+" : "-")+ "):";
			break;
		case "U":
			//Energy uses the same sign rule as pressure
			currentLabel.text = "Energy(U" + (!positive && !globalVals.isWork || positive && globalVals.isWork ? "+" : "-")+ "):";
			break;
		}
	}

	void OnClick() {
		
		EasyTouch_FreeCam.buttonPress = true;
		
		foreach(Constraint_Line cl in constraintManager.constraints){
			
			// The wanted name is letter plus sign, e.g. constraint "P" with positive true matches
			// "P+".
			if(cl.constraint_name == constraint + (positive ? "+" : "-")){
				// Choosing S forces isWork true and V forces it false; other letters keep its
				// value.
				globalVals.isWork = constraint == "S" ? true : constraint == "V" ? false : globalVals.isWork; 
				
				globalVals.selectedConstraint = cl;
				cl.Glow();
				if (constraintClickEvent != null)
					constraintClickEvent(cl.constraint_name);
			}
		}

		// Without a child UILabel the sign never flips, so repeated clicks select the same line.
		if (currentLabel == null) {
			return;
		}
		
		// Flipping after the search means the next click selects the line of the opposite sign.
		positive = !positive;
	}
	
	/// <summary>
	/// Puts the main camera on the far side of ballPosition from point, backed off by
	/// EasyTouch_FreeCam.distance, raised one unit and shifted one unit right, aims it at point,
	/// and copies its yaw and pitch into EasyTouch_FreeCam.x and y.
	/// </summary>
	void LookThroughBallToPoint(Vector3 ballPosition, Vector3 point) {
		GameObject rotator = new GameObject();
		Vector3 lookPos = new Vector3();
		rotator.transform.position = ballPosition;
		rotator.transform.LookAt(point);
		// A negative step makes MoveTowards move away from point.
		rotator.transform.position = Vector3.MoveTowards(rotator.transform.position, point, -EasyTouch_FreeCam.distance);
		lookPos = rotator.transform.position + new Vector3(0,1f,0);
		Camera.main.transform.position = lookPos;
		Camera.main.transform.eulerAngles = rotator.transform.eulerAngles;
		Camera.main.transform.position = Camera.main.transform.position + Camera.main.transform.right;
		Camera.main.transform.LookAt(point);
		EasyTouch_FreeCam.firstRun = true;
		EasyTouch_FreeCam.x = Camera.main.transform.eulerAngles.y;
		EasyTouch_FreeCam.y = Camera.main.transform.eulerAngles.x;
		// The temporary object only supplied a position and rotation, so it is destroyed here.
		Destroy(rotator);
	}
}
