using UnityEngine;
using System.Collections;

/* SCRIPT OVERVIEW:
 * This script sets up the T-P-V stacked surface.
 * It draws the volume, temperature and pressure
 * grid lines and attaches value labels to them.
 * 
 * It uses the ThermoMath class to return the
 * points of each grid line on the surface.
 * 
 * This script requires the HUDText component, which
 * is used to generate many of the text labels.
 * 
 * */

[RequireComponent(typeof (HUDText))]
public class GraphManager : MonoBehaviour {

  public GameObject tpvOrigin, hudRoot;
  public ArrayList tpv_tlabels, tpv_plabels, tpv_vlabels, tuv_tlabels, tuv_ulabels,
    tuv_vlabels, tsv_tlabels, tsv_slabels, tsv_vlabels, tpv_labels, tuv_labels,
    tsv_labels;
  public Material gridLineMaterial, surfaceGlowMaterial, surfaceMaterial;
  private GUIManager guiman;

  void Start() {
    guiman = GameObject.FindGameObjectWithTag("GlobalTag").GetComponent("GUIManager") as GUIManager;
    // The lists are created here, so GenerateGraphs must not run before Start.
    tpv_tlabels = new ArrayList();
    tpv_plabels = new ArrayList();
    tpv_vlabels = new ArrayList();
    tuv_tlabels = new ArrayList();
    tuv_ulabels = new ArrayList();
    tuv_vlabels = new ArrayList();
    tsv_tlabels = new ArrayList();
    tsv_slabels = new ArrayList();
    tsv_vlabels = new ArrayList();
    tpv_labels = new ArrayList();
    tuv_labels = new ArrayList();
    tsv_labels = new ArrayList();
    GameObject.Find("GraphBaseOne").GetComponent<MeshRenderer>().material = surfaceMaterial;

  }

  /// <summary>
  /// Each call adds another full set of lines and labels and leaves earlier ones in place.
  /// </summary>
  public void GenerateGraphs() {
    LabelSurface(tpvOrigin.transform.position);
  }

  private void LabelSurface(Vector3 origin) {

    double gridValue = 0.001;

    // Each label clones this empty anchor, and it is destroyed after all three axes are built.
    GameObject label = new GameObject("Label Base Object1");

    GameObject labelref;
    GameObject labelsubref;


    // Volume lines run from 0.001 to 30000, and labels run from 0.001 to 10000.
    for (float f = -3f; f < 5f; f += 0.5f) {

      // Integer steps set gridValue to 10^f, and each half step multiplies the previous value by
      // 3, giving lines at 1 and 3 per decade. For example, f=-3 gives 0.001, f=-2.5 gives 0.003
      // and f=-2 gives 0.01. A half step depends on the value from the step before, so the loop
      // must run in order.
      gridValue = (f % 1 == 0) ? Mathf.Pow(10, f) : gridValue * 3d;

      // create gridline GameObject
      GameObject lineObj = new GameObject("Volume GridLine at "+gridValue);
      //make gridline child of graph object
      lineObj.transform.parent = tpvOrigin.transform;
      LineRenderer line = lineObj.AddComponent<LineRenderer>();
      line.SetWidth(.05f, .05f);
      line.material = gridLineMaterial;
      Vector3[] points = ThermoMath.GetGridLines(Constraint.volume, gridValue, origin);
      line.SetVertexCount(points.Length);
      for (int j = 0; j < points.Length; j++) {
        line.SetPosition(j, points[j]);
      }
      // create unity label
      if (f % 1 == 0) {

        // The hudRoot prefab must carry a HUDText, because the label text is added to it.
        labelref = NGUITools.AddChild(HUDRoot.go, hudRoot);
        labelref.name = "Vol Value Hud Text " + f;
        labelref.tag = "TPV Surface";

        labelsubref = (GameObject)(Instantiate(label));
        labelsubref.transform.parent = GameObject.Find("GraphBaseOne").transform;
        labelsubref.name = "Volume "+f;
        // GetGridLines must return at least one point, because the anchor is offset from the first
        // one. Each axis uses a different offset.
        labelsubref.transform.position = points[0] + new Vector3(-1, 1, 0);
        // UIFollowTarget keeps the flat HUD label on the anchor's screen position as the main
        // camera moves.
        labelref.AddComponent<UIFollowTarget>().target = labelsubref.transform;
        labelref.GetComponent<UIFollowTarget>().uiCamera = guiman.hudCam;
        labelref.GetComponent<UIFollowTarget>().gameCamera = GameObject.Find("Main Camera").camera;
        if (f == -3f) {
          // Only the first label on each axis carries the unit. Values are rounded to three
          // decimals, and float.MaxValue keeps the text on screen.
          labelref.GetComponent<HUDText>().Add((Mathf.Round((float)gridValue * 1000f) / 1000f).ToString() + " m3/kg", Color.white, float.MaxValue);
        } else {
          labelref.GetComponent<HUDText>().Add((Mathf.Round((float)gridValue * 1000f) / 1000f).ToString(), Color.white, float.MaxValue);
        }

        tpv_labels.Add(labelref);
      }
    }

    gridValue = 0.01;
    // Temperature lines run from 0.01 to 300, and labels run up to 100.
    for (float f = -2; f < 3f; f += 0.5f) {
      gridValue = (f % 1 == 0) ? Mathf.Pow(10, f) : gridValue * 3d;
      GameObject lineObj = new GameObject("Temperature GridLine at "+gridValue);
      lineObj.transform.parent = tpvOrigin.transform;//make gridline child of graph object
      LineRenderer line = lineObj.AddComponent<LineRenderer>();
      line.SetWidth(.05f, .05f);
      line.material = gridLineMaterial;
      Vector3[] points = ThermoMath.GetGridLines(Constraint.temperature, gridValue, origin);
      line.SetVertexCount(points.Length);
      for (int j = 0; j < points.Length; j++) {
        line.SetPosition(j, points[j]);
      }
      // create unity label
      if (f % 1 == 0) {

        labelref = NGUITools.AddChild(HUDRoot.go, hudRoot);
        labelref.tag = "TPV Surface";
        labelref.name = "Temp Value Hud Text " + f;
        
        labelsubref = (GameObject)(Instantiate(label));
        labelsubref.transform.parent = GameObject.Find("GraphBaseOne").transform;
        labelsubref.name = "Temperature " + f;
        labelsubref.transform.position = points[0] + new Vector3(0, 1, -1);
        labelref.AddComponent<UIFollowTarget>().target = labelsubref.transform;
        labelref.GetComponent<UIFollowTarget>().uiCamera = guiman.hudCam;
        labelref.GetComponent<UIFollowTarget>().gameCamera = GameObject.Find("Main Camera").camera;
        if (f == -2f) {
          labelref.GetComponent<HUDText>().Add((Mathf.Round((float)gridValue * 1000f) / 1000f).ToString() + " C", Color.white, float.MaxValue);
        } else {
          labelref.GetComponent<HUDText>().Add((Mathf.Round((float)gridValue * 1000f) / 1000f).ToString(), Color.white, float.MaxValue);
        }
       
        tpv_labels.Add(labelref);
      }

    }

    gridValue = 0.01;
    // Pressure lines run from 0.01 to 300000, and labels run up to 100000.
    for (float f = -2f; f < 6f; f += 0.5f) {

      // create gridline GameObject
      gridValue = (f % 1 == 0) ? Mathf.Pow(10, f) : gridValue * 3d;
      GameObject lineObj = new GameObject("Pressure GridLine at "+gridValue);
      lineObj.transform.parent = tpvOrigin.transform;//make gridline child of graph object
      LineRenderer line = lineObj.AddComponent<LineRenderer>();
      line.SetWidth(.05f, .05f);
      line.material = gridLineMaterial;
      Vector3[] points = ThermoMath.GetGridLines(Constraint.pressure, gridValue, origin);
      line.SetVertexCount(points.Length);
      for (int j = 0; j < points.Length; j++) {
        line.SetPosition(j, points[j]);
      }
      // create unity label
      if (f % 1 == 0) {

        labelref = NGUITools.AddChild(HUDRoot.go, hudRoot);
        labelref.tag = "TPV Surface";
        labelref.name = "Pres Value Hud Text " + f;
        
        labelsubref = (GameObject)(Instantiate(label));
        labelsubref.transform.parent = GameObject.Find("GraphBaseOne").transform;
        labelsubref.name = "Pressure " + f;
        labelsubref.transform.position = points[0] + new Vector3(1, 1, 0);
        labelref.AddComponent<UIFollowTarget>().target = labelsubref.transform;
        labelref.GetComponent<UIFollowTarget>().uiCamera = guiman.hudCam;
        labelref.GetComponent<UIFollowTarget>().gameCamera = GameObject.Find("Main Camera").camera;
        if (f == -2f) {
          labelref.GetComponent<HUDText>().Add((Mathf.Round((float)gridValue * 1000f) / 1000f).ToString() + " kPa", Color.white, float.MaxValue);
        } else {
          labelref.GetComponent<HUDText>().Add((Mathf.Round((float)gridValue * 1000f) / 1000f).ToString(), Color.white, float.MaxValue);
        }

        tpv_labels.Add(labelref);
      }
    }

    Destroy(label);
  }

}
