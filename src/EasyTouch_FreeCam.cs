/*
 * Orbits the active camera around target, using EasyTouch pinch and swipe gestures and the mouse
 * scroll wheel, and switches the overlay cameras on and off. The orbit angles x and y and the
 * distance are static and shared; every zoom path clamps distance to 2–33. Update takes
 * GUIManager.cam1 each frame, applies scroll zoom and enters or leaves full zoom around 30.
 * LateUpdate hides the overlays during a touch that is not a button press. Button scripts set
 * buttonPress; inMenu and the tutorial flags decide which paths run.
 */
using UnityEngine;

public class EasyTouch_FreeCam : MonoBehaviour{
    public  Transform target;       
    /// <summary>
    /// Degrees per second per unit of mouse axis while swiping.
    /// </summary>
    private float xSpeed = 75;      
    private float ySpeed = 75;
    /// <summary>
    /// Pitch limits in degrees, applied through ClampAngle.
    /// </summary>
    private float yMinLimit = -80;
    private float yMaxLimit = 80;
    private float min_distance = 2;
    private float max_distance = 33;

    public static float x = 0f;
    public static float y = 0f;
    public Camera cam;
    public Camera hClubCam;
    public Camera wClubCam;
    public Camera feedBackCam;
    public Camera hitRegionCam;
    public Camera statsCam;
    public Camera menuCam;
    public Camera distanceMarkerCam;
    public UICamera hitButtonUICamera;
    GUIManager guiman;
    GlobalValues globalVals;
    /// <summary>
    /// Starts at 1, below min_distance: the first zoom clamps it to 2, but a swipe before any zoom
    /// uses 1 unclamped.
    /// </summary>
    public static float distance = 1f;
    public static bool firstRun = true;
    /// <summary>
    /// Lets the touch that pressed a UI button leave the overlays visible; pinches clear it, and so
    /// do swipes that move.
    /// </summary>
    public static bool buttonPress = false;
    public static bool  inMenu = true;
    public static bool inTutorialMode = false;
    public static bool inTutorialMenu = false;
    /// <summary>
    /// Remembers the distance &gt; 30 state, so FullZoomOut runs only when that state changes.
    /// </summary>
    private bool inFullZoom = false;

	// Use this for initialization
	void Start ()
    {
        guiman = GameObject.FindGameObjectWithTag("GlobalTag").GetComponent("GUIManager") as GUIManager;
        globalVals = GameObject.Find("Globals").GetComponent<GlobalValues>();

        hitButtonUICamera = hitRegionCam.GetComponent<UICamera>();

        // Seeds yaw (x) and pitch (y) from this object's rotation.
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
	}
	
	// Update is called after all other objects in Update() so objects have updated their positions before
	// camera is allowed to process any clicking
    void LateUpdate()
    {
		if (inTutorialMode)
			return;

		// During a non-button touch, the overlay and hit cameras go off; menuCam and feedBackCam
		// are left as they are.
		if (EasyTouch.GetTouchCount() != 0 && !buttonPress) {

            hClubCam.enabled = false;
            wClubCam.enabled = false;
            hitRegionCam.enabled = false;
            hitButtonUICamera.enabled = false;
            statsCam.enabled = false;

        } 

        else if(!inFullZoom && !inMenu) {
            hClubCam.enabled = true;
            wClubCam.enabled = true;
            menuCam.enabled = true;
            feedBackCam.enabled = true;
            hitRegionCam.enabled = true;
            hitButtonUICamera.enabled = globalVals.enableHit;
            statsCam.enabled = true;
        }
    }
    
    void Update ()
    {
        if (inTutorialMenu && inTutorialMode)
            return;

        // In a menu outside tutorial mode, the overlays stay off and no zoom is processed.
        if (inMenu && !inTutorialMode) {
            hClubCam.enabled = false;
            wClubCam.enabled = false;
            hitRegionCam.enabled = false;
            hitButtonUICamera.enabled = false;
            statsCam.enabled = false;
            return;
        }

        // Refreshed every frame, so gesture handlers move whichever camera Update last picked up.
        cam = guiman.cam1;
        
        // For mouse scroll wheel
        if (Input.GetAxis("Mouse ScrollWheel") != 0)   
        {
            SyncOrbitOnFirstRun();
            
            // A positive axis moves closer. Example: a distance of 5 with an axis of 0.1 gives
            // 4.9.
            distance -= Input.GetAxis("Mouse ScrollWheel");
            
            if (distance < min_distance) {
                distance = min_distance;
            } else if (distance > max_distance) {
                distance = max_distance;
            }
            
            // Positions the camera distance units behind target along the orbit rotation; the
            // camera's rotation itself is only set by swipes.
            cam.transform.position = Quaternion.Euler(y, x, 0) * new Vector3(0, 0, -distance) + target.position;
        }

        // Tutorial mode keeps scroll zoom but skips full-zoom switching.
        if (inTutorialMode)
            return;

        // Recognize full zoom out regardless of touch screen or mouse
        if (distance > 30f) {
            if (!inFullZoom) {
                inFullZoom = true;
                FullZoomOut();
            }

        } 
        else {
            if (inFullZoom) {
                inFullZoom = false;
                // FullZoomOut reads inFullZoom, so the flag is updated before the call.
                FullZoomOut();
            }
        }
    }
    
    /// <summary>
    /// Handlers are attached on enable and removed on both disable and destroy; removing a handler
    /// that is not attached has no effect.
    /// </summary>
    void OnEnable() {
        // Subscribe at the OnEnable call
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_Swipe += On_Swipe;

    }

    // Unsubscribe predefined EasyTouch events in OnDisable
    void OnDisable(){
        UnsubscribeEvent();
    }
    
    void OnDestroy(){
        UnsubscribeEvent();
    }
    
    void UnsubscribeEvent(){

        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_Swipe -= On_Swipe;

    }

	/// <summary>
	/// Pinching in moves away and pinching out moves closer, each by deltaPinch × deltaTime × 0.3
	/// before clamping.
	/// </summary>
	void On_PinchIn(Gesture gesture) {
		if (inMenu || inTutorialMenu)
			return;

        buttonPress = false;
        SyncOrbitOnFirstRun();
        distance += gesture.deltaPinch * Time.deltaTime * 0.3f;
        
        if (distance < min_distance) {
            distance = min_distance;
        } else if (distance > max_distance) {
            distance = max_distance;
        }
        
        cam.transform.position = Quaternion.Euler(y, x, 0) * new Vector3(0, 0, -distance) + target.position;
    }

    void On_PinchOut(Gesture gesture){
		if (inMenu || inTutorialMenu)
			return;

        buttonPress = false;
        SyncOrbitOnFirstRun();
        distance -= gesture.deltaPinch * Time.deltaTime * 0.3f;
        
        if (distance < min_distance) {
            distance = min_distance;
        } else if (distance > max_distance) {
            distance = max_distance;
        }
        
        cam.transform.position = Quaternion.Euler(y, x, 0) * new Vector3(0, 0, -distance) + target.position;
    }

    void On_Swipe(Gesture gesture){
    	if (inMenu || inFullZoom || inTutorialMenu)
            return;
        
        // If a swipe occurs, it is legitimate and button press should be disverded.
        buttonPress = buttonPress && (gesture.deltaPosition == Vector2.zero);
        
        if(target){
            // AXIS+MOUSE
            SyncOrbitOnFirstRun();
            
            // Rotation reads Unity's mouse axes, not the gesture delta; yaw is left unbounded and
            // only pitch is clamped.
            x += Input.GetAxis ("Mouse X") * xSpeed * Time.deltaTime;
            y -= Input.GetAxis ("Mouse Y") * ySpeed * Time.deltaTime;
            
            y = ClampAngle (y, yMinLimit, yMaxLimit);
            
            cam.transform.rotation = Quaternion.Euler (y, x, 0);
            cam.transform.position = Quaternion.Euler (y, x, 0) * new Vector3 (0, 0, -distance) + target.position;
        }
    }

    /// <summary>
    /// Wraps once by 360 and then clamps. Example: -400 becomes -40 and stays; 95 becomes 80.
    /// </summary>
    private float ClampAngle (float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp (angle, min, max);
    }

    public Vector2 CurrentPosition()
    {
        return new Vector2(x, y);
    }

    // Start read this transform's angles, but the orbit moves cam: the first zoom, pinch or
    // swipe takes x and y from cam.
    void SyncOrbitOnFirstRun()
    {
        // firstRun is static, so this sync happens once across all instances.
        if (firstRun) {
            y = cam.transform.eulerAngles.x;
            x = cam.transform.eulerAngles.y;
            firstRun = false;
        }
    }

    /// <summary>
    /// Entering full zoom hides the overlay, hit and marker cameras, the constraints and the marker
    /// lines, and scales PlayerBall to 1. Leaving restores them and scales PlayerBall to 0.1.
    /// </summary>
    void FullZoomOut()
    {
        if (inTutorialMode)
            return;

        if (inFullZoom) {
            hClubCam.enabled              = false;
            wClubCam.enabled              = false;
            hitRegionCam.enabled          = false;
            hitButtonUICamera.enabled     = false;
            statsCam.enabled              = false;
            distanceMarkerCam.enabled     = false;

            // These name lookups run on each change, so Globals needs ConstraintManager and
            // NeonLineRendering, and a PlayerBall object must exist.
            GameObject.Find ("Globals").GetComponent<ConstraintManager>().DisappearConstraints();
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().DisappearMarkerLines();
            GameObject.Find("PlayerBall").transform.localScale = new Vector3(1,1,1);
        }
        else {
            hClubCam.enabled              = true;
            wClubCam.enabled              = true;
            hitRegionCam.enabled          = true;
            hitButtonUICamera.enabled     = globalVals.enableHit;
            statsCam.enabled              = true;
            distanceMarkerCam.enabled     = true;

            GameObject.Find ("Globals").GetComponent<ConstraintManager>().AppearConstraints();
            GameObject.Find("Globals").GetComponent<NeonLineRendering>().AppearMarkerLines();
            GameObject.Find("PlayerBall").transform.localScale = new Vector3(.1f,.1f,.1f);
        }
    }
}
