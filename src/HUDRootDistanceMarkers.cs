using UnityEngine;

/// <summary>
/// The second NGUI root, under which the distance-marker labels hang (HUDRoot.go holds the surface
/// labels).
/// </summary>
public class HUDRootDistanceMarkers : MonoBehaviour
{
	public static GameObject go;

	void Awake()
	{
		go = gameObject;
	}
}
