using UnityEngine;

/// <summary>
/// One half of a constraint line through the ball, drawn by ConstraintManager. "+" is the way heat
/// is added (work for entropy, which takes no heat), "-" the other way.
/// </summary>
public class Constraint_Line : MonoBehaviour {
	// Letter and direction, for example "V+" or "T-"
	public string constraint_name;
	// World points from the ball outwards
	public Vector3[] points;
	public Constraint pathType;
	public Material normalMaterial;
	public Material glowMaterial;

	/// <summary>
	/// Makes this the glowing line and the other lines plain, and lays the distance markers of the
	/// selected energy along it.
	/// </summary>
	public void Glow() {
		foreach(Constraint_Line line in GameObject.Find("Globals").GetComponent<ConstraintManager>().constraints) {
			line.renderer.material = (line == this) ? glowMaterial : normalMaterial;
		}
		GameObject.Find("Globals").GetComponent<NeonLineRendering>().DrawDistanceMarkers(points);
	}
}
