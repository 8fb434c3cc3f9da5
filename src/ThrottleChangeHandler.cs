using UnityEngine;

/// <summary>
/// Throttle change handler.
/// </summary>
public class ThrottleChangeHandler : MonoBehaviour
{
	/// <summary>
	/// NGUI slider callback. Changes are dropped while the throttle is inactive or unselected;
	/// otherwise the touch event fires before ThrottleChange.
	/// </summary>
	void OnSliderChange()
	{
		ThermoUIObjectVisibility throttleVisibility = Singleton<GameStatus>.Instance.GetUIVisibility(ThermoUIObject.throttleControl);
		if(throttleVisibility == ThermoUIObjectVisibility.unselected || throttleVisibility == ThermoUIObjectVisibility.inactive)
		{
			return;
		}
		if(ThermoEvents.ThermoTouchEvent != null){ThermoEvents.ThermoTouchEvent(ThermoUIObject.throttleControl);}

		if(ThermoEvents.ThrottleChange != null) {ThermoEvents.ThrottleChange();}
	}
}
