/*
 * Turns a click on a constraint button into two broadcasts: a touch event naming the button's UI
 * object, then a constraint-click event carrying the button's constraint.
 */
using UnityEngine;

public class ConstraintClickHandler : MonoBehaviour {

    private ThermoUIObject thisUIObject;
    public Constraint thisButtonConstraint;
	
	void Start () 
    {
        // Any constraint other than the five listed, unknown included, maps to slingShotControl.
        thisUIObject = (thisButtonConstraint == Constraint.temperature) ? ThermoUIObject.temperatureButton
                        : (thisButtonConstraint == Constraint.volume) ? ThermoUIObject.volumeButton
                        : (thisButtonConstraint == Constraint.pressure) ? ThermoUIObject.pressureButton
                        : (thisButtonConstraint == Constraint.internalEnergy) ? ThermoUIObject.internalEnergyButton
                        : (thisButtonConstraint == Constraint.internalEntropy) ? ThermoUIObject.internalEntropyButton
                        : ThermoUIObject.slingShotControl;
	}
    private void OnClick()
    {
        // Each event is null-checked because it stays null while nothing has subscribed.
        if (ThermoEvents.ThermoTouchEvent != null)
            ThermoEvents.ThermoTouchEvent(thisUIObject);
        if (ThermoEvents.GameStatusConstraintClick != null)
            ThermoEvents.GameStatusConstraintClick(thisButtonConstraint);
    }
}
