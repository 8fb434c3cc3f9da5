using UnityEngine;
using System.Collections;
using ConsoleApplication1;

/// <summary>
/// Draws the constraint lines through the ball, a "+" and a "-" half for each letter, with the same
/// paths ConstraintLineController uses.
/// </summary>
public class ConstraintManager : MonoBehaviour {
	public ArrayList constraints = new ArrayList();
	public GameObject current_ball;
	public Material lineMaterial;
	public Material glowMaterial;
	private GraphManager graphManager;

	void Start () {
		graphManager = GetComponent<GraphManager>();
	}

	/// <summary>
	/// Draws the two lines of one constraint: "V", "T", "P", "S" or "U". Its old lines go, and the
	/// new "+" line is put at index 0, its "-" line at index 1.
	/// </summary>
	public void DrawSingleConstraint(string letter) {
		for (int i = constraints.Count - 1; i >= 0; i--) {
			Constraint_Line old = constraints[i] as Constraint_Line;
			if (old.constraint_name.StartsWith(letter)) {
				Destroy(old.gameObject);
				constraints.RemoveAt(i);
			}
		}
		Constraint pathType = letter == "V" ? Constraint.volume
						: letter == "T" ? Constraint.temperature
						: letter == "P" ? Constraint.pressure
						: letter == "S" ? Constraint.internalEntropy
						: Constraint.internalEnergy;
		// Entropy lines take no heat, so they are walked by work
		ENERGY_TYPE energy = (pathType == Constraint.internalEntropy) ? ENERGY_TYPE.WORK : ENERGY_TYPE.HEAT;
		AddLine(letter + "+", 0, pathType, ThermoMath.GetConstraintPath(pathType, 10000, energy, current_ball.transform.position, graphManager.tpvOrigin.transform.position));
		AddLine(letter + "-", 1, pathType, ThermoMath.GetConstraintPath(pathType, -10000, energy, current_ball.transform.position, graphManager.tpvOrigin.transform.position));
	}

	public void DrawConstraints() {
		// Each new pair goes to the front, so T+ ends first
		DrawSingleConstraint("U");
		DrawSingleConstraint("S");
		DrawSingleConstraint("P");
		DrawSingleConstraint("V");
		DrawSingleConstraint("T");
	}

	public void ClearConstraints() {
		foreach(Constraint_Line line in constraints) {
			Destroy(line.gameObject);
		}
		constraints.Clear();
	}

	public void DisappearConstraints() {
		foreach(Constraint_Line line in constraints) {
			line.gameObject.SetActive(false);
		}
	}

	public void AppearConstraints() {
		foreach(Constraint_Line line in constraints) {
			line.gameObject.SetActive(true);
		}
	}

	private void AddLine(string name, int index, Constraint pathType, Vector3[] points) {
		GameObject lineObject = new GameObject("Constraint " + name);
		LineRenderer lineRenderer = lineObject.AddComponent<LineRenderer>();
		lineRenderer.SetWidth(0.1f, 0.1f);
		lineRenderer.material = lineMaterial;
		lineRenderer.SetVertexCount(points.Length);
		for(int i = 0; i < points.Length; i++) {
			lineRenderer.SetPosition(i, points[i]);
		}
		Constraint_Line line = lineObject.AddComponent<Constraint_Line>();
		line.constraint_name = name;
		line.points = points;
		line.pathType = pathType;
		line.normalMaterial = lineMaterial;
		line.glowMaterial = glowMaterial;
		constraints.Insert(index, line);
	}
}
