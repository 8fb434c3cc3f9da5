/*
 * Builds the labelled grid on the thermodynamic surface. For volume, temperature and pressure it
 * asks ThermoMath for a grid line at each value in a 1, 3, 10, 30 sequence and draws each line
 * with a LineRenderer under ThermoSurface. At each power of ten it also adds a HUD text label that
 * follows an invisible target beside the line's first point. Labels are built in Start and
 * destroyed or rebuilt when ChangeSurfaceLabelVisibility reports a change. Grid lines are drawn on
 * the first build, and afterwards only when toggleGridLines is set.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(HUDText))]
public class SurfaceLabelHelper : MonoBehaviour
{
	/// <summary>
	/// Prefab instanced for each label; its instances must carry a HUDText component, because
	/// GetComponent&lt;HUDText&gt; is called on each one.
	/// </summary>
	public GameObject hudRoot;
	/// <summary>
	/// The label and follow-target lists gain one entry each per power of ten and are cleared
	/// together.
	/// </summary>
	public ArrayList tpv_labels;//gray (volume, temperature, pressure) labels
	private ArrayList hudFollowObjects;//invisible game objects used to position labels on tpv graph
	private ArrayList gridLineObjects;//grid lines that appear on the tpv graph

	public Material gridLineMaterial;
	/// <summary>
	/// Set after the first LabelSurface; from then on grid lines are redrawn or destroyed only when
	/// toggleGridLines is true.
	/// </summary>
	private bool gridLinesInit = false;

	public Camera uiViewCam;
	private bool toggleGridLines = false;

	/// <summary>
	/// Last requested visibility, so repeated requests with the same value do nothing.
	/// </summary>
	private bool labelsVisible = true;

	void Start()
	{
		// Subscribed before the first build; OnDestroy removes the same handler.
		ThermoEvents.ChangeSurfaceLabelVisibility += new ThermoEvents.ToggleSurfaceLabelVisibility(ChangeLabelVisibility);

		tpv_labels = new ArrayList();
		hudFollowObjects = new ArrayList();
		gridLineObjects = new ArrayList();

		// GetGridLines needs ThermoMath initialised, so initialisation happens here if nothing has
		// done it yet.
		if(!ThermoMath.ThermoMathWasInitialized)
		{
			ThermoMath.InitializeThermoMath();
		}
		LabelSurface(GameObject.Find("ThermoSurface").transform.position);
	}

	void OnDestroy()
	{
		ThermoEvents.ChangeSurfaceLabelVisibility -= new ThermoEvents.ToggleSurfaceLabelVisibility(ChangeLabelVisibility);
	}

	/// <summary>
	/// Acts only on a change: a show request while hidden rebuilds at the current ThermoSurface
	/// position, and a hide request while shown destroys the labels.
	/// </summary>
	private void ChangeLabelVisibility(bool showLabels)
	{
		if(showLabels == true && labelsVisible == false)
		{
			LabelSurface(GameObject.Find("ThermoSurface").transform.position);
		}
		else if(showLabels == false && labelsVisible == true)
		{
			DestroySurfaceLabels();
		}
		labelsVisible = showLabels;
	}

	/// <summary>
	/// Removes the surface labels from the display in case they are needed to be recreated.
	/// </summary>
	private void DestroySurfaceLabels()
	{
		// Grid lines are removed only when both flags hold; otherwise they stay in the scene while
		// the labels go.
		if(gridLinesInit && toggleGridLines)
		{
			foreach(GameObject line in gridLineObjects)
			{
				GameObject.DestroyImmediate(line);
			}
			gridLineObjects = new ArrayList();
		}

		foreach(GameObject tpvLabel in tpv_labels)
		{
			GameObject.DestroyImmediate(tpvLabel);
		}
		// Each list is replaced with an empty one, so a later rebuild starts from zero entries.
		tpv_labels = new ArrayList();

		foreach(GameObject tfollowObject in hudFollowObjects)
		{
			GameObject.DestroyImmediate(tfollowObject);
		}
		hudFollowObjects = new ArrayList();

	}

	private void LabelSurface(Vector3 origin)
	{
		// Template cloned for every follow target and destroyed at the end of the method.
		GameObject baseObject = new GameObject ("Label Base Object1");
		double startInterval = 1e-3;


		//The next three loops do the same thing but for all three tpv graph axes
		//The for loop creates labels across the axes at points on a polynomial function
		//then constructs gridlines across the graph with the same spacing
		for(float i = -3; i < 5; i+=0.5f)
		{
			// At whole i the value is 10^i, and at each half step it is three times the previous
			// value. So i=-3 gives 0.001, -2.5 gives 0.003 and -2 gives 0.01, ending at i=4.5 with
			// 30000.
			startInterval = (i % 1 == 0)?Mathf.Pow(10,i):startInterval*3;			
			// Sixteen volume lines are requested, for i from -3 to 4.5.
			Vector3[] gridPoints = ThermoMath.GetGridLines(Constraint.volume, startInterval, origin);

			// True on the first build only, unless toggleGridLines is set.
			if(!gridLinesInit || toggleGridLines == true)
			{
				GameObject surfaceLabelObject = new GameObject("Volume GridLine at "+startInterval);
				surfaceLabelObject.transform.parent = GameObject.Find("ThermoSurface").transform;
				LineRenderer glr = surfaceLabelObject.AddComponent<LineRenderer>();

				glr.SetWidth(0.05f, 0.05f);
				glr.material = gridLineMaterial;
				glr.SetVertexCount(gridPoints.Length);
				for(int j = 0; j < gridPoints.Length; j++)
				{
					glr.SetPosition(j, gridPoints[j]);
				}
			}

			//skip every other label because there are too many otherwise
			if(i % 1 == 0)
			{
				// Eight volume labels, at whole i from -3 to 4, each instanced from the hudRoot
				// prefab under the HUD root.
				GameObject labelTest = NGUITools.AddChild(HUDRoot.go, hudRoot);
				labelTest.name = "Vol Value Hud Text "+i;
				labelTest.tag = "TPV Surface";

				GameObject followTarget = (GameObject)Object.Instantiate(baseObject);
				followTarget.transform.parent = GameObject.Find("ThermoSurface").transform;
				followTarget.name = "Volume "+i;
				// Indexing gridPoints[0] needs GetGridLines to return at least one point; the
				// offset puts the label to the left of the line's first point.
				followTarget.transform.position = gridPoints[0]+new Vector3(-1, 1, 0);//For volume, place the label on the left of the edge
				labelTest.AddComponent<UIFollowTarget>().target = followTarget.transform;
				labelTest.GetComponent<UIFollowTarget>().uiCamera = uiViewCam;
				// UIFollowTarget maps the target through the game camera into the UI camera's
				// space.
				labelTest.GetComponent<UIFollowTarget>().gameCamera = GameObject.Find("Main Camera").camera;

				// Only the first label carries the unit. Values are rounded to three decimals, so
				// 0.001 shows as 0.001 and 10000 as 10000.
				if(i == -3)
				{
					// float.MaxValue is passed as the stay duration, so the value remains
					// displayed.
					labelTest.GetComponent<HUDText>().Add((Mathf.Round((float)startInterval*1000.0f)/1000.0f).ToString()+" m3/kg", Color.white, float.MaxValue);
				}
				else
				{
					labelTest.GetComponent<HUDText>().Add((Mathf.Round((float)startInterval*1000.0f)/1000.0f).ToString(), Color.white, float.MaxValue);
				}
				
				// Label and follow target are stored at the same index, so DestroySurfaceLabels
				// removes both.
				tpv_labels.Add(labelTest);
				hudFollowObjects.Add(followTarget);
			}
		}
		
		// Temperature runs i from -2 to 2.5: ten lines from 0.01 to 300, and five labels at 0.01,
		// 0.1, 1, 10 and 100.
		startInterval = 0.01;
		for(float i = -2; i < 3; i+=0.5f)
		{
			startInterval = (i % 1 == 0)?Mathf.Pow(10,i):startInterval*3;
			
			Vector3[] gridPoints = ThermoMath.GetGridLines(Constraint.temperature, startInterval, origin);
			
			if(!gridLinesInit || toggleGridLines == true)
			{
				GameObject surfaceLabelObject = new GameObject("Temperature GridLine at "+startInterval);
				surfaceLabelObject.transform.parent = GameObject.Find("ThermoSurface").transform;
				LineRenderer glr = surfaceLabelObject.AddComponent<LineRenderer>();

				
				glr.SetWidth(0.05f, 0.05f);
				glr.material = gridLineMaterial;
				glr.SetVertexCount(gridPoints.Length);
				for(int j = 0; j < gridPoints.Length; j++)
				{
					glr.SetPosition(j, gridPoints[j]);
				}
			}
			
			//skip every other label because there are too many otherwise
			if(i % 1 == 0)
			{
				GameObject labelTest = NGUITools.AddChild(HUDRoot.go, hudRoot);
				labelTest.tag = "TPV Surface";
				labelTest.name = "Temp Value Hud Text "+i;

				
				GameObject followTarget = (GameObject)Object.Instantiate(baseObject);
				followTarget.transform.parent = GameObject.Find("ThermoSurface").transform;

				followTarget.name = "Temperature "+i;
				// Temperature labels sit one unit up and one unit toward negative z from the
				// line's first point.
				followTarget.transform.position = gridPoints[0]+new Vector3(0, 1, -1);
				labelTest.AddComponent<UIFollowTarget>().target = followTarget.transform;
				labelTest.GetComponent<UIFollowTarget>().uiCamera = uiViewCam;
				labelTest.GetComponent<UIFollowTarget>().gameCamera = GameObject.Find("Main Camera").camera;
				if(i == -2)
				{
					// The unit is added to the first temperature label only, at i=-2.
					labelTest.GetComponent<HUDText>().Add((Mathf.Round((float)startInterval*1000.0f)/1000.0f).ToString()+" C", Color.white, float.MaxValue);
				}
				else
				{
					labelTest.GetComponent<HUDText>().Add((Mathf.Round((float)startInterval*1000.0f)/1000.0f).ToString(), Color.white, float.MaxValue);
				}
				
				tpv_labels.Add(labelTest);
				hudFollowObjects.Add(followTarget);
			}
		}

		// Pressure runs i from -2 to 5.5: sixteen lines from 0.01 to 300000, and eight labels from
		// 0.01 to 100000.
		startInterval = 0.01;
		for(float i = -2; i < 6; i+=0.5f)
		{
			startInterval = (i % 1 == 0)?Mathf.Pow(10,i):startInterval*3;
			
			Vector3[] gridPoints = ThermoMath.GetGridLines(Constraint.pressure, startInterval, origin);
			
			if(!gridLinesInit || toggleGridLines == true)
			{
				GameObject surfaceLabelObject = new GameObject("Pressure GridLine at "+startInterval);
				surfaceLabelObject.transform.parent = GameObject.Find("ThermoSurface").transform;
				LineRenderer glr = surfaceLabelObject.AddComponent<LineRenderer>();

				
				glr.SetWidth(0.05f, 0.05f);
				glr.material = gridLineMaterial;
				glr.SetVertexCount(gridPoints.Length);
				for(int j = 0; j < gridPoints.Length; j++)
				{
					glr.SetPosition(j, gridPoints[j]);
				}
			}
			
			//skip every other label because there are too many otherwise
			if(i % 1 == 0)
			{
				GameObject labelTest = NGUITools.AddChild(HUDRoot.go, hudRoot);
				labelTest.tag = "TPV Surface";
				labelTest.name = "Pres Value Hud Text "+i;
				
				GameObject followTarget = (GameObject)Object.Instantiate(baseObject);
				followTarget.transform.parent = GameObject.Find("ThermoSurface").transform;

				followTarget.name = "Pressure "+i;
				// Pressure labels sit one unit right and one unit up from the line's first point.
				followTarget.transform.position = gridPoints[0]+new Vector3(1, 1, 0);
				labelTest.AddComponent<UIFollowTarget>().target = followTarget.transform;
				labelTest.GetComponent<UIFollowTarget>().uiCamera = uiViewCam;
				labelTest.GetComponent<UIFollowTarget>().gameCamera = GameObject.Find("Main Camera").camera;
				if(i == -2)
				{
					labelTest.GetComponent<HUDText>().Add((Mathf.Round((float)startInterval*1000.0f)/1000.0f).ToString()+" kPa", Color.white, float.MaxValue);
				}
				else
				{
					labelTest.GetComponent<HUDText>().Add((Mathf.Round((float)startInterval*1000.0f)/1000.0f).ToString(), Color.white, float.MaxValue);
				}
				
				tpv_labels.Add(labelTest);
				hudFollowObjects.Add(followTarget);
			}
		}

		// Destroy takes effect at the end of the frame; the clones made from the template are
		// separate objects and remain.
		GameObject.Destroy(baseObject);
		// Marks grid lines as built, so later rebuilds skip them unless toggleGridLines is set.
		gridLinesInit = true;
	}
}
