using UnityEngine;

/* ITWEEN MOVE SAMPLE */
//Demonstrates using the iTween MoveBy method to move a GameObject.

public class MoveSample : MonoBehaviour {
	
	//Use this for initialization
	void Start () {
		
		//Move GameObject in a straight line and pingpong it forever with a slight delay at each end:
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
		
	}
}
