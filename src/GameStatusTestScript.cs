/*
 * Draws an on-screen button whose presses alternate between a pass that logs several GameStatus
 * values and calls a range of its setters, and an empty reverse pass.
 */
using UnityEngine;

public class GameStatusTestScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// Starts false, so the first press runs TestGameStatusAll, the second the empty reverse pass,
    /// and so on.
    /// </summary>
    bool reverse;
	
    void OnGUI() {
        if (GUI.Button(new Rect(450, 340, 120, 30), "Test GameStatus")) {
            if (!reverse) {
			    TestGameStatusAll();
            } else {
                TestGameStatusAllReverse();
            }
            reverse = !reverse;
		}
	}
	
	void TestGameStatusAll(){
		//gameObjects
		Debug.Log(Singleton<GameStatus>.Instance.Ball);
		Debug.Log(Singleton<GameStatus>.Instance.CurrentConstraint.ToString());
		Debug.Log(Singleton<GameStatus>.Instance.CurrentEnergy.ToString());
		Debug.Log(Singleton<GameStatus>.Instance.Goals);
		Debug.Log(Singleton<GameStatus>.Instance.LastEnergyChange);
		
		Singleton<GameStatus>.Instance.SetEnergyMarkerVisibility(false);
		Singleton<GameStatus>.Instance.SetEnergyTotalsLabelVisibility(false);
		// The Vector3 converts to Vector2 with z dropped, so goal 1 goes to (10,10); this needs
		// InitGoals to have made at least two goals.
		Singleton<GameStatus>.Instance.SetGoalPosition(1,new Vector3(10,10,10));
		Singleton<GameStatus>.Instance.SetMiniMapBallVisibility(false);
		Singleton<GameStatus>.Instance.SetMiniMapVisibility(false);
		Singleton<GameStatus>.Instance.SetPositionLabelText("---");
		Singleton<GameStatus>.Instance.SetSurfaceLabelVisibility(false);
		Debug.Log(Singleton<GameStatus>.Instance.TotalHeat);
		Debug.Log(Singleton<GameStatus>.Instance.TotalWork);
		//show the slingshot and hide the throttle
		Singleton<GameStatus>.Instance.UseSlingShotView();
		// Running this right after UseSlingShotView leaves the throttle selected and turns the
		// just-selected slingshot invisible.
		Singleton<GameStatus>.Instance.UseThrottleView();
	}
	
	void TestGameStatusAllReverse(){
		
	}
}
