using UnityEngine;
using System.Collections;

/// <summary>
/// Registry of the tutorial world's cameras and buttons, set in the scene.
/// </summary>
public class GUIManager : MonoBehaviour {
	// The game camera, the one Camera.main tweens
	public Camera cam1;
	// Camera of the surface value labels
	public Camera hudCam;
	// Camera of the distance marker labels
	public Camera markersCam;
	// Club buttons, small to large
	public GameObject[] heatClubButtons;
	public GameObject[] workClubButtons;
	// The constraint buttons of the position panel
	public ArrayList constraintButtons = new ArrayList();
}
