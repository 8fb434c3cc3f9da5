using UnityEngine;

public class ConstraintClickHandler : MonoBehaviour {

    private ThermoUIObject thisUIObject;
    public Constraint thisButtonConstraint;
	
	void Start () 
    {
        // Any constraint not listed (including unknown) is reported as the slingshot control for
        // touch sounds.
        thisUIObject = (thisButtonConstraint == Constraint.temperature) ? ThermoUIObject.isoThermButton
                        : (thisButtonConstraint == Constraint.volume) ? ThermoUIObject.isoVolumeButton
                        : (thisButtonConstraint == Constraint.pressure) ? ThermoUIObject.isoPressureButton
                        : (thisButtonConstraint == Constraint.internalEnergy) ? ThermoUIObject.isoInternalButton
                        : (thisButtonConstraint == Constraint.internalEntropy) ? ThermoUIObject.isoEntropyButton
                        : ThermoUIObject.slingShotControl;
	}
    private void OnClick()
    {
        if (ThermoEvents.ThermoTouchEvent != null)
            ThermoEvents.ThermoTouchEvent(thisUIObject);
        // The null check looks at ConstraintClick, but GameStatusConstraintClick is the one
        // invoked.
        if (ThermoEvents.ConstraintClick != null)
            ThermoEvents.GameStatusConstraintClick(thisButtonConstraint);
    }
}
