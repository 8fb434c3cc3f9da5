// Stand-in for the EasyTouch gesture kit: static gesture events that the host raises, and the
// number of touches that are down.
using UnityEngine;

public class Gesture
{
	public float deltaPinch;
	public Vector2 deltaPosition;
}

public class EasyTouch : MonoBehaviour
{
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);
	public delegate void PinchInHandler(Gesture gesture);
	public delegate void PinchOutHandler(Gesture gesture);

	public static event TouchUpHandler On_TouchUp;
	public static event SwipeHandler On_Swipe;
	public static event PinchInHandler On_PinchIn;
	public static event PinchOutHandler On_PinchOut;

	internal static int touches;

	public static int GetTouchCount() { return touches; }

	/// <summary>The host's side: a finger lifted.</summary>
	public static void RaiseTouchUp(Gesture g) { if (On_TouchUp != null) On_TouchUp(g); }
	public static void RaiseSwipe(Gesture g) { if (On_Swipe != null) On_Swipe(g); }
	public static void RaisePinchIn(Gesture g) { if (On_PinchIn != null) On_PinchIn(g); }
	public static void RaisePinchOut(Gesture g) { if (On_PinchOut != null) On_PinchOut(g); }
	public static void SetTouchCount(int count) { touches = count; }
}
