using UnityEngine;
using System;
using Vectrosity;
using ConsoleApplication1;
/// <summary>
/// Draws the reference grid and the four phase-region lines on request, and the energy markers
/// along the selected process path.
/// </summary>
public class NeonLineRendering : MonoBehaviour {
	public GameObject endZone; 
	public GameObject hudRoot;
	public GameObject endHudRoot;
	public Material gridMaterial; //assigned in inspector on object NeonLines
	public Material vapordomeLineMaterial;
	public Material supercriticalLineMaterial;
	public Material liquidLineMaterial;
	public Material superheatedvaporLineMaterial;
	public Material distanceMarkerMaterial;
	public Material distanceMarkerLineMaterial;
	public GameObject[] hudChildren;
	public GameObject[] hudChildrenTransforms;
	private LineRenderer gridRHS;
	private LineRenderer liquidLineRend;
	private LineRenderer vaporLineRend;
	private LineRenderer superCritLineRend;			
	private LineRenderer superHeatLineRend;
	private GUIManager guiman;
	private GlobalValues globalVals;
	private VectorLine[] distanceMarkerLines;
	private VectorPoints markerDot;
	private bool distanceMarkersVisible=true;
	// The path whose markers were asked for while they were hidden
	private Vector3[] hiddenMarkerPath;

	
	
	void Start () {

		guiman = GameObject.FindGameObjectWithTag("GlobalTag").GetComponent<GUIManager>();
		globalVals = GameObject.FindGameObjectWithTag("GlobalTag").GetComponent<GlobalValues>();
	}
	void Update () {
	}
	// Contains all the gridlines and the four lines that make up the thermo graph
	public void DrawNeonLines(){
		// The grid is one continuous line of 45 vertices: 5 for the closed border, then 20
		// zig-zagging along Z, then 20 along Y. Changing a loop bound means resizing this array.
		Vector3[] gridVert=new Vector3[4]; //4 corners of grid 
		// Both loops advance this, so the second loop starts at 25, right after the first loop's
		// last vertex.
		int offSetIndex=5;
		Vector3[] correctedGridVerts = new Vector3[45];
		gridVert [0] = new Vector3 (-16, 40, 8);
		gridVert [1] = new Vector3 (-16, 40, -40);
		gridVert [2] = new Vector3 (-16, -8, -40);
		gridVert [3] = new Vector3 (-16, -8, 8);
		correctedGridVerts [0] = gridVert [0];
		correctedGridVerts [1] = gridVert [1];
		correctedGridVerts [2] = gridVert [2];
		correctedGridVerts [3] = gridVert [3];
		correctedGridVerts [4] = gridVert [0];
		//FIRST: lines along Y, stepping in the negative Z direction
		for (int i = offSetIndex; i < 25; i+=4) {
			//each pass adds 4 vertices: a step in Z, a line down, a step in Z, a line up
			correctedGridVerts [i] = correctedGridVerts [i - 1] - new Vector3 (0f, 0f, 4.8f);
			// Five passes take two 4.8 steps each, so Z runs from 8 to -40, the full 48-unit
			// border width.
			correctedGridVerts [i+1] = correctedGridVerts [i] - new Vector3 (0, 48f, 0);
			correctedGridVerts [i+2] = correctedGridVerts [i+1] - new Vector3 (0, 0, 4.8f);
			correctedGridVerts [i+3] = correctedGridVerts [i+2] + new Vector3 (0, 48f, 0);
			
			//need to advance to next set of loops
			offSetIndex += 4;
		} 
		//**********************FINISHED FIRST
		//SECOND: lines along Z, stepping in the negative Y direction
		for (int i = offSetIndex; i < 45; i+=4) {
			//each pass adds 4 vertices: a step in Y, a line along +Z, a step in Y, a line back along -Z
			correctedGridVerts [i] = correctedGridVerts [i - 1] - new Vector3 (0f, 4.8f, 0);
			// Likewise, five passes move Y from 40 down to -8, ending on the border's bottom edge.
			correctedGridVerts [i+1] = correctedGridVerts [i] + new Vector3 (0, 0, 48f);
			correctedGridVerts [i+2] = correctedGridVerts [i+1] - new Vector3 (0, 4.8f, 0);
			correctedGridVerts [i+3] = correctedGridVerts [i+2] - new Vector3 (0, 0, 48f);
			offSetIndex += 4;
		} 
		//*************FINISHED SECOND
		/////////RHS LINES FOR GIRD USING LINERENDERER
		//
		// This next couple of lines copy the grid 2 times to make the grid line up correctly
		//
		
		gridRHS=new GameObject("RHS Grid").gameObject.AddComponent<LineRenderer>();
		// Positions are local to a fresh object at the origin, so they read as given until that
		// object moves.
		gridRHS.useWorldSpace=false;
		gridRHS.SetWidth(0.5f,0.5f);
		gridRHS.material = gridMaterial;
		gridRHS.SetVertexCount(correctedGridVerts.Length); //sets to 45 vertices for length of line
		for(int i = 0; i < correctedGridVerts.Length; i++) //for each vertex in the array, add a new element to the gridRHS vertex array
		{
			gridRHS.SetPosition(i, correctedGridVerts[i]);
		}
		
		// The copies are found by name, and each call adds another set of grid and line objects
		// without removing earlier ones.
		GameObject gridRHS2 = (GameObject)GameObject.Instantiate(GameObject.Find ("RHS Grid")); 
		GameObject gridRHS3 = (GameObject)GameObject.Instantiate(GameObject.Find ("RHS Grid")); 
		gridRHS2.transform.position = new Vector3(-24.0f, 0.0f, -8.0f);
		// Turned 90 degrees about Y and about Z, the copies form the other two faces of the frame.
		gridRHS2.transform.Rotate(new Vector3(0, 90, 0));
		gridRHS3.transform.position = new Vector3 (-24, 8, 0.0f);
		gridRHS3.transform.Rotate(new Vector3(0, 0, 90));
		//**** FINISHED THE RHS OF THE GRID FRAME USING LINE RENDERER
		
		
		
		// VAPOR DOME LINE STARTS
		Vector3[] vaporLine = ThermoMath.GetSaturationLine(GameObject.Find ("GraphBaseOne").transform.position); //Get saturation line in real space
		
		vaporLineRend = new GameObject("Vapor Dome LineRenderer").gameObject.AddComponent<LineRenderer>();
		vaporLineRend.useWorldSpace=false;
		vaporLineRend.SetWidth(0.1f,0.1f);
		vaporLineRend.material = vapordomeLineMaterial;
		vaporLineRend.SetVertexCount(vaporLine.Length); //sets correct length of line to use
		for(int i = 0; i < vaporLine.Length; i++) //for each vertex in the array, add a new element to the vaporLineRend vertex array
		{
			vaporLineRend.SetPosition(i, vaporLine[i]);
		}
		
		
		
		
		//SUPER-CRITICAL LINEEEEE
		
		Vector3[] superCritLine = ThermoMath.GetSuperCriticalLine(GameObject.Find ("GraphBaseOne").transform.position); //Get super critical line in real space
		
		
		superCritLineRend = new GameObject("Super Critical LineRenderer").gameObject.AddComponent<LineRenderer>();
		superCritLineRend.useWorldSpace=false;
		superCritLineRend.SetWidth(0.1f,0.1f);
		superCritLineRend.material = supercriticalLineMaterial;
		superCritLineRend.SetVertexCount(superCritLine.Length); //sets correct length of line to use
		for(int i = 0; i < superCritLine.Length; i++) //for each vertex in the array, add a new element to the superCritLineRend vertex array
		{
			superCritLineRend.SetPosition(i, superCritLine[i]);
		}
		
		
		//LIQUID LINE START
		Vector3[] liquidLine = ThermoMath.GetLiquidLine(GameObject.Find ("GraphBaseOne").transform.position); //Get liquid line in real space
		liquidLineRend = new GameObject("Liquid LineRenderer").gameObject.AddComponent<LineRenderer>();
		liquidLineRend.useWorldSpace=false;
		liquidLineRend.SetWidth(0.1f,0.1f);
		liquidLineRend.material = liquidLineMaterial;
		liquidLineRend.SetVertexCount(liquidLine.Length); //sets correct length of line to use
		for(int i = 0; i < liquidLine.Length; i++) //for each vertex in the array, add a new element to the liquidLineRend vertex array
		{
			liquidLineRend.SetPosition(i, liquidLine[i]);
			
		}
		
		
		//SUPERHEATED VAPOR LINE START
		Vector3[] superHeatVapor = ThermoMath.GetSuperHeatedVaporLine(GameObject.Find ("GraphBaseOne").transform.position); //Get superheated vapor line in real space
		
		
		
		
		superHeatLineRend = new GameObject("Super Heated LineRenderer").gameObject.AddComponent<LineRenderer>();
		superHeatLineRend.useWorldSpace=false;
		superHeatLineRend.SetWidth(0.1f,0.1f);
		superHeatLineRend.material = superheatedvaporLineMaterial;
		superHeatLineRend.SetVertexCount(superHeatVapor.Length); //sets correct length of line to use
		for(int i = 0; i < superHeatVapor.Length; i++) //for each vertex in the array, add a new element to the superHeatLineRend vertex array
		{
			superHeatLineRend.SetPosition(i, superHeatVapor[i]);
		}
		
	}
	
	
	//////////************* Draw the text for the distance markers
	public void DrawDistanceMarkers(Vector3[] selectedConstraintLine){
		// While markers are hidden, nothing is cleared or redrawn; the path is kept, and
		// AppearMarkerLines lays its markers.
		if (!distanceMarkersVisible) {
			hiddenMarkerPath = selectedConstraintLine;
			return;
		}
		Vector3[] markerPoint = new Vector3[1];
		Vector3 graphOrigin = GameObject.Find ("GraphBaseOne").transform.position;
		double startEnergy = 0;
		double energyDifference = 0;
		double pointEnergy = 0;
		double previousEnergy = -1;
		float markerHeight = 0.1f;

		//remove the markers of the previous constraint
		VectorLine.Destroy(ref markerDot);
		// Slots nulled for repeated values are skipped. distanceMarkerLines must be at least as
		// long as hudChildren.
		for (int i=0;i<hudChildren.Length;i++)
			if (hudChildren[i]!=null){
				Destroy(hudChildrenTransforms[i]);
				Destroy(hudChildren[i]);
				VectorLine.Destroy(ref distanceMarkerLines[i]);
			}
		// Size 1 leaves room for the end marker alone when the path is short.
		hudChildren = new GameObject[1];
		hudChildrenTransforms = new GameObject[1];
		
		// if the constraint curve has more than 30 points, then more markers than one can be shown 
		if (selectedConstraintLine.Length>30){
			// There is one slot per 15 points, and the last slot is the end point. For example,
			// 100 points give 6 slots: markers at indices 15, 30, 45, 60 and 75, and the end
			// marker at 99.
			markerPoint = new Vector3[selectedConstraintLine.Length/15];
			hudChildren = new GameObject[selectedConstraintLine.Length/15];
			hudChildrenTransforms = new GameObject[selectedConstraintLine.Length/15];
			distanceMarkerLines = new VectorLine[selectedConstraintLine.Length/15];
			
			for (int i = 0; i < ((selectedConstraintLine.Length/15) - 1); i++){
				// Every marker shows energy relative to the path's first point, not relative to
				// the previous marker.
				startEnergy = ThermoMath.GetHeatWorkAtPoint(globalVals.selectedConstraint.pathType, globalVals.isWork ? ENERGY_TYPE.WORK : ENERGY_TYPE.HEAT, selectedConstraintLine[0], graphOrigin);
				pointEnergy = ThermoMath.GetHeatWorkAtPoint(globalVals.selectedConstraint.pathType, globalVals.isWork ? ENERGY_TYPE.WORK : ENERGY_TYPE.HEAT, selectedConstraintLine[15*(i+1)], graphOrigin);
				// Rounding keeps roughly one significant figure: 0.0456 becomes 0.05, 0.34 becomes
				// 0.3, 5.6 becomes 6 and 123.4 becomes 120.
				energyDifference = pointEnergy - startEnergy;
				//round to a precision that fits the size of the value
				if (Math.Abs(energyDifference) < 0.01)
					energyDifference = Math.Round(energyDifference*1000)/1000;
				else if (Math.Abs(energyDifference) < 0.1)
					energyDifference = Math.Round(energyDifference*100)/100;
				else if (Math.Abs(energyDifference) < 1)
					energyDifference = Math.Round(energyDifference*10)/10;
				else if (Math.Abs(energyDifference) < 10)
					energyDifference = Math.Round(energyDifference);
				else
					energyDifference = Math.Round(energyDifference/10)*10;

				//a marker that would show the same value as the previous one is moved out of sight
				if (previousEnergy == energyDifference){
					// Nulling the slots lets the clearing loops skip this one. The dot is parked
					// far outside the graph because the point array cannot have gaps.
					markerPoint[i] = new Vector3(1000, 1000, 1000);
					hudChildrenTransforms[i] = null;
					hudChildren[i] = null;
					distanceMarkerLines[i] = null;
				}
				else {
					previousEnergy = energyDifference;
					markerPoint[i] = selectedConstraintLine[15*(i+1)]; //put markers every 15 indices in the constraint curve
					hudChildrenTransforms[i] = new GameObject();
					//puts the distance marker text on the marker
					hudChildren[i] = NGUITools.AddChild(HUDRootDistanceMarkers.go, hudRoot);

					hudChildren[i].name = "Distance Marker "+(i);
					hudChildren[i].AddComponent<UIFollowTarget>().target = hudChildrenTransforms[i].transform;
					// Each label is shifted left by 0.3 per index and lifted by markerHeight so
					// neighbouring labels do not overlap.
					hudChildren[i].GetComponent<UIFollowTarget>().target.position = markerPoint[i] + new Vector3(-0.3f*i, markerHeight, 0);
					hudChildren[i].GetComponent<UIFollowTarget>().uiCamera = guiman.markersCam;
					hudChildren[i].GetComponent<UIFollowTarget>().gameCamera = Camera.main;
					
					//start setting text
					hudChildren[i].GetComponent<HUDText>().Add(energyDifference + " kJ/kg", Color.green, float.MaxValue);

					distanceMarkerLines[i] = new VectorLine("distanceLine"+i,new Vector3[2]{
						hudChildren[i].GetComponent<UIFollowTarget>().target.position, 
						markerPoint[i]}, distanceMarkerLineMaterial, 2);
					distanceMarkerLines[i].Draw3DAuto();
					// The height grows faster with each shown marker; with every marker shown it
					// goes 0.1, 0.5, 1.3, 2.5. The end marker uses whatever value is reached.
					markerHeight += 0.4f*(i+1);
				}
			}
			// The final slot always holds the path's end point.
			markerPoint[markerPoint.Length-1] = selectedConstraintLine[selectedConstraintLine.Length-1];
		}
		//if there aren't any, use only endpoint
		else {
			// hudChildren still has the single slot from above, so lastIndex below is 0.
			markerPoint = new Vector3[1];
			markerPoint[0] = selectedConstraintLine[selectedConstraintLine.Length-1];
			distanceMarkerLines = new VectorLine[1];
		}
		
		//Create the end marker with the total energy of the constraint
		startEnergy = ThermoMath.GetHeatWorkAtPoint(globalVals.selectedConstraint.pathType, globalVals.isWork ? ENERGY_TYPE.WORK : ENERGY_TYPE.HEAT, selectedConstraintLine[0], graphOrigin);
		// The end marker shows the whole path's total, rounded the same way, in red rather than
		// green.
		energyDifference = ThermoMath.GetHeatWorkAtPoint(globalVals.selectedConstraint.pathType, globalVals.isWork ? ENERGY_TYPE.WORK : ENERGY_TYPE.HEAT, selectedConstraintLine[selectedConstraintLine.Length-1], graphOrigin);
		energyDifference -= startEnergy;
		if (Math.Abs(energyDifference) < 0.01)
			energyDifference = Math.Round(energyDifference*1000)/1000;
		else if (Math.Abs(energyDifference) < 0.1)
			energyDifference = Math.Round(energyDifference*100)/100;
		else if (Math.Abs(energyDifference) < 1)
			energyDifference = Math.Round(energyDifference*10)/10;
		else if (Math.Abs(energyDifference) < 10)
			energyDifference = Math.Round(energyDifference);
		else
			energyDifference = Math.Round(energyDifference/10)*10;

		int lastIndex = hudChildren.Length-1;
		hudChildren[lastIndex] = NGUITools.AddChild(HUDRootDistanceMarkers.go, endHudRoot);
		hudChildren[lastIndex].name = "Distance Marker "+lastIndex;
		hudChildrenTransforms[hudChildrenTransforms.Length-1] = new GameObject();
		// markerPoint, hudChildren and hudChildrenTransforms have equal lengths here, so these
		// indices all name the last slot.
		hudChildren[lastIndex].AddComponent<UIFollowTarget>().target = hudChildrenTransforms[markerPoint.Length-1].transform;
		hudChildren[lastIndex].GetComponent<UIFollowTarget>().target.position = markerPoint[markerPoint.Length-1] + new Vector3(0, markerHeight, 0);
		hudChildren[lastIndex].GetComponent<UIFollowTarget>().uiCamera = guiman.markersCam;
		hudChildren[lastIndex].GetComponent<UIFollowTarget>().gameCamera = Camera.main;
		hudChildren[lastIndex].GetComponent<HUDText>().Add(energyDifference + " kJ/kg", Color.red, float.MaxValue);
		distanceMarkerLines[lastIndex] = new VectorLine("distanceLine"+lastIndex,new Vector3[2]{
			hudChildren[lastIndex].GetComponent<UIFollowTarget>().target.position, 
			markerPoint[lastIndex]}, distanceMarkerLineMaterial, 2);
		distanceMarkerLines[lastIndex].Draw3DAuto();
		//END

		markerDot = new VectorPoints("DistanceMarker", markerPoint, distanceMarkerMaterial, 60.0f);
		// Actually draw it
		markerDot.Draw3DAuto(); 
	
	}
	
	
	//////////**************END OF DRAWING THE DISTANCE MARKER TEXT
	
	
	
	/// <summary>
	/// It removes the distance markers and the marker lines from view
	/// </summary>
	public void DisappearMarkerLines(){
		// Only the lines and dots are hidden; the HUDText labels are left as they are.
		distanceMarkersVisible=false;
		if (markerDot!=null)
			markerDot.active = false;
		if (distanceMarkerLines!=null)
			foreach(VectorLine indLine in distanceMarkerLines){
			if (indLine!=null)
				indLine.active=false;
			}
	}
	/// <summary>
	/// It re-enables the view of the distance markers and the distance marker lines
	/// </summary>
	public void AppearMarkerLines(){
		// This is set before the null check, so the next DrawDistanceMarkers call draws even if
		// nothing was shown yet. A path chosen while they were hidden gets its own markers.
		distanceMarkersVisible=true;
		if (hiddenMarkerPath!=null) {
			Vector3[] path = hiddenMarkerPath;
			hiddenMarkerPath = null;
			DrawDistanceMarkers(path);
			return;
		}
		if (markerDot==null)
			return;
		markerDot.active = true;
		if (distanceMarkerLines!=null)
			foreach(VectorLine indLine in distanceMarkerLines){
			if (indLine!=null)
				indLine.active=true;
		}
	}
	/// <summary>
	/// It destorys the marker dot and all of the distance markers and any associated constraint marker lines 
	/// </summary>
	public void ClearDistanceMarkers(){
		// The arrays keep their length. Destroyed entries compare equal to null in Unity
		// afterwards, so a repeated clear skips them.
		VectorLine.Destroy(ref markerDot); 
		hiddenMarkerPath = null;
		for (int i=0;i<hudChildren.Length;i++)
			if (hudChildren[i]!=null){
				Destroy(hudChildrenTransforms[i]);
				Destroy(hudChildren[i]);
				VectorLine.Destroy(ref distanceMarkerLines[i]);
			}
			
		
	}
	
	

}
