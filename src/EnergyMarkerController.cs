using System;
using UnityEngine;
using Vectrosity;
using ConsoleApplication1;

/// <summary>
/// Class that handles the near and far energy markers shown during 
/// dynamics level simulation.
/// </summary>
[RequireComponent (typeof(HUDText))]
public class EnergyMarkerController : MonoBehaviour {
	
	// Energy Marker Prefab properties
	public GameObject energyMarkerHudText;
	/// <summary>
	/// Prefab for the final, red endpoint label; energyMarkerHudText is used for the green
	/// intermediate labels.
	/// </summary>
	public GameObject endEnergyMarkerHudText;
	
	// Distance line properties
	public Material distanceMarkerMaterial;
	public Material distanceMarkerLineMaterial;
	
	// Distance Marker references
	public GameObject[] hudChildren;
	/// <summary>
	/// Add and remove marker sets are kept apart so each direction can be cleared without touching
	/// the other.
	/// </summary>
	public GameObject[] addHudChildren;
	public GameObject[] remHudChildren;
	public GameObject[] hudChildrenTransforms;
	public GameObject[] addHudChildrenTransforms;
	public GameObject[] remHudChildrenTransforms;
	public Camera thermoUICam;

	private VectorLine[] distanceMarkerLines;
	private VectorLine[] addDistanceMarkerLines;
	private VectorLine[] remDistanceMarkerLines;
	private VectorPoints markerDot;
	private VectorPoints addMarkerDot;
	private VectorPoints remMarkerDot;
	
	/// <summary>
	/// While false, UpdateLines clears both marker sets instead of drawing them.
	/// </summary>
	private bool distanceMarkersVisible = true;

	// Use this for initialization
	void Start () {
		ThermoEvents.EnergyChange += UpdateLines;
		ThermoEvents.ConstraintClick += UpdateLines;
        ThermoEvents.PlayerBallMovementChanged += PlayerBallStateChanged;
		ThermoEvents.EnergyMarkerVisibilityChange += SetMarkerVisibility;
	}

    void OnDestroy()
    {
        ThermoEvents.EnergyChange -= UpdateLines;
        ThermoEvents.ConstraintClick -= UpdateLines;
        ThermoEvents.PlayerBallMovementChanged -= PlayerBallStateChanged;
		ThermoEvents.EnergyMarkerVisibilityChange -= SetMarkerVisibility;

    }

	// Destroys references to near and far energy markers
	// param: destroyAdd - bool indicating whether to refer to the add or remove markers
	private void DestroyDistanceMarkerRefs(bool destroyAdd)
	{
		// The shared working fields are pointed at one stored set before its objects are
		// destroyed, so the same loop serves both directions.
		if(destroyAdd)
		{
			markerDot = addMarkerDot;
			hudChildren = addHudChildren;
			hudChildrenTransforms = addHudChildrenTransforms;
			
			distanceMarkerLines = addDistanceMarkerLines;
			
			VectorLine.Destroy(ref markerDot);
			for(int i=0; i < hudChildren.Length; i++)
			{
				// Null slots are positions skipped as duplicate values, which never created
				// objects.
				if(hudChildren[i] != null)
				{
					Destroy(hudChildrenTransforms[i]);
					Destroy(hudChildren[i]);
					VectorLine.Destroy(ref distanceMarkerLines[i]);
				}
			}
		}
		else
		{
			markerDot = remMarkerDot;
			hudChildren = remHudChildren;
			hudChildrenTransforms = remHudChildrenTransforms;
			
			distanceMarkerLines = remDistanceMarkerLines;
			
			VectorLine.Destroy(ref markerDot);
			for(int i=0; i < hudChildren.Length; i++)
			{
				if(hudChildren[i] != null)
				{
					Destroy(hudChildrenTransforms[i]);
					Destroy(hudChildren[i]);
					VectorLine.Destroy(ref distanceMarkerLines[i]);
				}
			}			
		}
	}
	
	
    // Draws near and far energy markers. Handles the logic that determines where to put the
    // distance marker and how to lay it out.
	private void DrawDistanceMarkers(bool addEnergyMarkers, Vector3[] selectedConstraintLine)
	{
		// Lays out labels every 15 path points, each showing the heat or work change from the path
		// start, and stores the result in the add or remove set.
		Vector3[] markerDots = new Vector3[1];
		Vector3 surfaceOrigin = GameObject.Find("ThermoSurface").transform.position;
		double startValue = 0.0;
		double endValue = 0.0;
		double lerpValue = 0.0;
		double prevValue = -1.0;
		float yOffset = 0.1f;
	
		// Clear out any distance marker references from previous calculation
		DestroyDistanceMarkerRefs(addEnergyMarkers);
		
		hudChildren = new GameObject[1];
		hudChildrenTransforms = new GameObject[1];
		
		// Only paths longer than 30 points get intermediate labels; with 45 points, 45/15 gives 3
		// slots: two checked at points 15 and 30, and the last one reserved for the endpoint.
		if(selectedConstraintLine.Length > 30)
		{
			// Place a distance label every 15 points
			markerDots = new Vector3[selectedConstraintLine.Length/15]; 
			hudChildren = new GameObject[selectedConstraintLine.Length/15];
			hudChildrenTransforms = new GameObject[selectedConstraintLine.Length/15];
			distanceMarkerLines = new VectorLine[selectedConstraintLine.Length/15];
			
			// Don't show final distance marker (set first on last iteration in order to be drawn below the final distance marker)
			for(int i = 0; i < selectedConstraintLine.Length/15-1; i++)
			{
				// Calculate 'work' or 'heat' value between 2 points
				startValue = ThermoMath.GetHeatWorkAtPoint(Singleton<GameStatus>.Instance.CurrentConstraint, (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy, selectedConstraintLine[0], surfaceOrigin);
				// Each value is measured from point 0 rather than from the previous label, so the
				// labels read as running totals.
				endValue = ThermoMath.GetHeatWorkAtPoint(Singleton<GameStatus>.Instance.CurrentConstraint, (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy, selectedConstraintLine[15*(i+1)], surfaceOrigin);
				
				// Rounding depends on size: 0.0456 becomes 0.05, 3.6 becomes 4 and 47 becomes 50.
				lerpValue = endValue - startValue;
				
				// Round the lerp value to a reasonable result
				if(Math.Abs(lerpValue) < 0.01)
				{
					// round to 1/1000
					lerpValue = Math.Round(lerpValue * 1000.0)/1000.0;
				}
				else if(Math.Abs(lerpValue) < 0.1)
				{
					// round to 1/100
					lerpValue = Math.Round(lerpValue * 100.0)/100.0;
				}
				else if(Math.Abs(lerpValue) < 1.0)
				{
					// round to 1/10
					lerpValue = Math.Round(lerpValue * 10.0)/10.0;
				}
				else if(Math.Abs(lerpValue) < 10.0)
				{
					// round to whole number
					lerpValue = Math.Round(lerpValue);
				}
				else
				{
					// round to nearest 10
					lerpValue = Math.Round(lerpValue / 10.0) * 10.0;
				}
				// Don't show a distance marker if it is equal to the last value
				if(prevValue == lerpValue)
				{
					// Don't show marker
					distanceMarkerLines[i] = null;
					// Dots for skipped labels are moved far from the surface instead of being
					// removed, which keeps the array lengths aligned.
					markerDots[i] = new Vector3(1000.0f,1000.0f,1000.0f);
					hudChildrenTransforms[i] = null;
					hudChildren[i] = null;
				}
				else
				{
					prevValue = lerpValue;
					
					// Show marker
					markerDots[i] = selectedConstraintLine[15*(i+1)];
					hudChildrenTransforms[i] = new GameObject();
					hudChildren[i] = NGUITools.AddChild(HUDRootDistanceMarkers.go, energyMarkerHudText);
					hudChildren[i].name = "Distance Marker " + i;
					hudChildren[i].AddComponent<UIFollowTarget>().target = hudChildrenTransforms[i].transform;
					// Each label moves further left and higher up so that labels along one path do
					// not overlap.
					hudChildren[i].GetComponent<UIFollowTarget>().target.position = markerDots[i] + new Vector3(-0.3f*i, yOffset, 0f);
					hudChildren[i].GetComponent<UIFollowTarget>().uiCamera = thermoUICam;
					hudChildren[i].GetComponent<UIFollowTarget>().gameCamera = Camera.main;
					hudChildren[i].GetComponent<HUDText>().Add(lerpValue.ToString() + " kJ/kg", Color.green, float.MaxValue);
					distanceMarkerLines[i] = new VectorLine("distanceLine"+i, new Vector3[] {hudChildren[i].GetComponent<UIFollowTarget>().target.position, markerDots[i]}, distanceMarkerLineMaterial, 2f);
					distanceMarkerLines[i].Draw3DAuto();
					// Grows by 0.4, then 0.8 and so on, so the endpoint label placed later sits
					// above all the intermediate ones.
					yOffset += (0.4f* (i+1));
				}
			}
			
			// Last point corresponds to last distance marker position
			// with value equal to difference between 'max' and endpoint
			markerDots[markerDots.Length-1] = selectedConstraintLine[selectedConstraintLine.Length-1];
		}
		else
		{
			// Marker for endpoint only
			markerDots = new Vector3[1]; 
			
			// Calculate 'work' or 'heat' value between 2 points
			startValue = ThermoMath.GetHeatWorkAtPoint(Singleton<GameStatus>.Instance.CurrentConstraint, (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy, selectedConstraintLine[0], surfaceOrigin);
			endValue = ThermoMath.GetHeatWorkAtPoint(Singleton<GameStatus>.Instance.CurrentConstraint, (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy, selectedConstraintLine[selectedConstraintLine.Length-1], surfaceOrigin);
			
			// Find difference
			endValue = endValue-startValue;
			
			// Round to a reasonable result
			if(Math.Abs(endValue) < 0.01)
			{
				// round to 1/1000
				endValue = Math.Round(endValue * 1000.0)/1000.0;
			}
			else if(Math.Abs(endValue) < 0.1)
			{
				// round to 1/100
				endValue = Math.Round(endValue * 100.0)/100.0;
			}
			else if(Math.Abs(endValue) < 1.0)
			{
				// round to 1/10
				endValue = Math.Round(endValue * 10.0)/10.0;
			}
			else
			{
				// round to whole number
				endValue = Math.Round(endValue);
			}
			// Short paths get a single label at the final point; the value computed in this branch
			// is recomputed below before use.
			markerDots[0] = selectedConstraintLine[selectedConstraintLine.Length-1];
			distanceMarkerLines = new VectorLine[1];
		}
		
		// The endpoint total is always recomputed here, with the same rounding as the intermediate
		// labels.
		startValue = ThermoMath.GetHeatWorkAtPoint(Singleton<GameStatus>.Instance.CurrentConstraint, (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy, selectedConstraintLine[0], surfaceOrigin);
		endValue = ThermoMath.GetHeatWorkAtPoint(Singleton<GameStatus>.Instance.CurrentConstraint, (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy, selectedConstraintLine[selectedConstraintLine.Length-1], surfaceOrigin);
		
		endValue = endValue-startValue;
		
		if(Math.Abs(endValue) < 0.01)
		{
			// round to 1/1000
			endValue = Math.Round(endValue * 1000.0)/1000.0;
		}
		else if(Math.Abs(endValue) < 0.1)
		{
			// round to 1/100
			endValue = Math.Round(endValue * 100.0)/100.0;
		}
		else if(Math.Abs(endValue) < 1.0)
		{
			// round to 1/10
			endValue = Math.Round(endValue * 10.0)/10.0;
		}
		else if(Math.Abs(endValue) < 10.0)
		{
			// round to whole number
			endValue = Math.Round(endValue);
		}
		else
		{
			// round to nearest 10
			endValue = Math.Round(endValue / 10.0) * 10.0;
		}
		// The endpoint always occupies the last slot, whichever branch sized the arrays.
		hudChildren[hudChildren.Length-1] = NGUITools.AddChild(HUDRootDistanceMarkers.go, endEnergyMarkerHudText);
		hudChildren[hudChildren.Length-1].name = "Distance Marker " + (hudChildren.Length-1);
		hudChildrenTransforms[hudChildrenTransforms.Length-1] = new GameObject();
		hudChildren[hudChildren.Length-1].AddComponent<UIFollowTarget>().target = hudChildrenTransforms[markerDots.Length-1].transform;
		hudChildren[hudChildren.Length-1].GetComponent<UIFollowTarget>().target.position = markerDots[markerDots.Length-1] + new Vector3(0f, yOffset, 0f);
		hudChildren[hudChildren.Length-1].GetComponent<UIFollowTarget>().uiCamera = thermoUICam;
		hudChildren[hudChildren.Length-1].GetComponent<UIFollowTarget>().gameCamera = Camera.main;
		hudChildren[hudChildren.Length-1].GetComponent<HUDText>().Add(endValue.ToString() + " kJ/kg", Color.red, float.MaxValue);
		distanceMarkerLines[hudChildren.Length-1] = new VectorLine("distanceLine"+(hudChildren.Length-1), new Vector3[] {hudChildren[hudChildren.Length-1].GetComponent<UIFollowTarget>().target.position, markerDots[hudChildren.Length-1]}, distanceMarkerLineMaterial, 2f);
		distanceMarkerLines[hudChildren.Length-1].Draw3DAuto();
		
		// Create points for distance markers
		markerDot = new VectorPoints("DistanceMarker", markerDots, distanceMarkerMaterial, 60f);

		// Auto-drawing keeps the dots and lines redrawn as the camera moves, with no call per
		// frame.
		markerDot.Draw3DAuto(); 
		
		// The new objects are saved into the matching set so the next call can destroy them.
		if(addEnergyMarkers)
		{
			addMarkerDot = markerDot;
			addHudChildren = hudChildren;
			addHudChildrenTransforms = hudChildrenTransforms;
			
			addDistanceMarkerLines = distanceMarkerLines;
		}
		else
		{
			remMarkerDot = markerDot;
			remHudChildren = hudChildren;
			remHudChildrenTransforms = hudChildrenTransforms;
			
			remDistanceMarkerLines = distanceMarkerLines;		
		}
	}
	
    // Determine whether to draw or hide the energy markers.
    // param: isBallMoving - bool that is true if the player ball is in motion.
    private void PlayerBallStateChanged(bool isBallMoving)
    {
        if(!isBallMoving)
        {
			// Markers are rebuilt only after the ball comes to rest.
			UpdateLines();
        }
    }

    // Updates the energy marker lines
	private void UpdateLines()
	{
		// Don't show markers if no constraint is selected
		if(Singleton<GameStatus>.Instance.CurrentConstraint == Constraint.unknown || !distanceMarkersVisible)
		{
			DestroyDistanceMarkerRefs(true);
			DestroyDistanceMarkerRefs(false);
 
			return;
		}
		
        // Pass 0 draws the add markers along the +10000 path and pass 1 the remove markers along
        // the -10000 path.
        for(int i = 0; i < 2; i++)
        {
            int sign = (i == 0?1:-1);

            Vector3[] constraintPath = ThermoMath.GetConstraintPath(Singleton<GameStatus>.Instance.CurrentConstraint, sign*10000, (ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy, GameObject.Find("PlayerBall").transform.position, GameObject.Find("ThermoSurface").transform.position);

            //show add or rem markers
            DrawDistanceMarkers (sign==1?true:false, constraintPath);
        }
	}

    // If set to visible, updates and draws the energy marker lines.
    // If set to not visible, resets reference to the lines so they get 
    // cleaned up when changing levels.
	private void SetMarkerVisibility(bool markersVisible)
	{
		// The flag is stored before acting so later event-driven updates also respect it.
		distanceMarkersVisible = markersVisible;
		
		if(distanceMarkersVisible)
		{
			UpdateLines();
		}
		else
		{
			DestroyDistanceMarkerRefs(true);
			DestroyDistanceMarkerRefs(false);
		}
	}

}
