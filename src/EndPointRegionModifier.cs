/*
 * Recolors and rescales an end-point marker to match the thermodynamic region of the latest game
 * end point. Start fetches GlobalValues and GraphManager from the object named "Globals". Each
 * Update compares that end point with the last one handled and, only on a change, asks ThermoMath
 * for the region relative to the graph origin, then sets the cylinder material and scale and
 * records the point.
 */
using UnityEngine;
using ConsoleApplication1;

public class EndPointRegionModifier : MonoBehaviour {
	public Material liquidColor; //assigned in inspector on object EndPointCylinder
	public Material vaporDomeColor;
	public Material superHeatedColor;
	public Material superCriticalColor;
	public MeshRenderer lightCylinderMeshRenderer;
	private GlobalValues globalVals;
	private GraphManager graphManager;
	/// <summary>
	/// Last end point handled; it starts at Vector3.zero, so an end point at zero is skipped until
	/// it moves.
	/// </summary>
	private Vector3 thisEndPointPostion;


	// Use this for initialization
	void Start () {
		globalVals = GameObject.Find("Globals").GetComponent<GlobalValues>();
		graphManager = GameObject.Find("Globals").GetComponent<GraphManager>();
	
	}
	
	// Update is called once per frame
	void Update () {
		// Returns early while the end point is unchanged, so the material and scale are set once
		// per change rather than every frame.
		if (thisEndPointPostion == globalVals.previousGameEndPoint )
			return;
		switch (ThermoMath.GetRegionByRealSpace (globalVals.previousGameEndPoint, graphManager.tpvOrigin.transform.position)) {
		case REGION.LIQUID:
			lightCylinderMeshRenderer.material = liquidColor;
			transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			thisEndPointPostion = globalVals.previousGameEndPoint;
			break;
			
		case REGION.TWO_PHASE:
			lightCylinderMeshRenderer.material = vaporDomeColor;
			transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			thisEndPointPostion = globalVals.previousGameEndPoint;
			break;
			
		case REGION.SUPERHEATED_VAPOR:
			lightCylinderMeshRenderer.material = superHeatedColor;
			transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			thisEndPointPostion = globalVals.previousGameEndPoint;
			break;
			
		case REGION.SUPER_CRITICAL:
			lightCylinderMeshRenderer.material = superCriticalColor;
			// Supercritical is the only region shown at a third of the usual scale (0.5 against
			// 1.5).
			transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			thisEndPointPostion = globalVals.previousGameEndPoint;
			break;
			
		// An unknown region reuses the vapor-dome material.
		case REGION.UNKNOWN:
			lightCylinderMeshRenderer.material = vaporDomeColor;
			transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			thisEndPointPostion = globalVals.previousGameEndPoint;
			break;

		}
	}
}
