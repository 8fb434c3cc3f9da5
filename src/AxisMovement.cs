using UnityEngine;

public class AxisMovement : MonoBehaviour {
	public Camera axisCam; //Hooking this up in the inspector or via script determines which cam to line up to
	public GameObject surface; 			
	private GameObject plabel; 			    
	private GameObject tlabel;
	private GameObject vlabel;   
 
	void Start() {
		plabel = GameObject.Find("PLabel");
		tlabel = GameObject.Find("TLabel");
		vlabel = GameObject.Find("VLabel");
	}

	/// <summary>
	/// The labels aim at a point 150 units ahead of axisCam. This happens before axisCam takes this
	/// frame's main-camera rotation, so the labels lag that rotation by one frame.
	/// </summary>
	void Update() {
		// Axis LABELS
		plabel.transform.LookAt(axisCam.ViewportToWorldPoint(new Vector3 (0.1f, 0.6f, 150)));
		tlabel.transform.LookAt(axisCam.ViewportToWorldPoint(new Vector3 (0.1f, 0.6f, 150)));
		vlabel.transform.LookAt(axisCam.ViewportToWorldPoint(new Vector3 (0.1f, 0.6f, 150)));
		axisCam.transform.eulerAngles = Camera.main.transform.eulerAngles;
		transform.eulerAngles= surface.transform.eulerAngles;
	}
}
