/*
 * Forwards each click to subscribers of the static ContinueClick event.
 */
using UnityEngine;

public class Button_ContinueClick : MonoBehaviour {

    public delegate void ContinueButtonClick();
    public static event ContinueButtonClick ContinueClick;

	void Start () {
		
	}
	
	void OnClick() {

        ContinueClick();
	}
	
	void Update () {
		
	}
}
