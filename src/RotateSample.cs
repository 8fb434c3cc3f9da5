using UnityEngine;

/* ITWEEN ROTATE SAMPLE */
//Demonstrates using the iTween RotateBy method to rotate a GameObject.

public class RotateSample : MonoBehaviour {
	
	//Use this for initialization
	void Start () {
		
		//Rotate GameObject by a quarter turn and pingpong it forever with a delay at each end:
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
		
	}
}
