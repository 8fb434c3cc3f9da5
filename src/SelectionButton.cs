/*
 * Raises the shared touch event with this button's UI object on click.
 */
using UnityEngine;

public class SelectionButton : MonoBehaviour 
{
	public ThermoUIObject uiObject;
	
	void OnClick()
	{
		if(ThermoEvents.ThermoTouchEvent != null) {ThermoEvents.ThermoTouchEvent(uiObject);}
	}
}
