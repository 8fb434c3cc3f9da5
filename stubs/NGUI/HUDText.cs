// Stand-in for the HUDText add-on of NGUI: floating texts that stay for their time, a root for
// them, and a follower that keeps a UI object over a world target.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	internal readonly List<KeyValuePair<string, float>> entries = new List<KeyValuePair<string, float>>();

	/// <summary>Shows the text in the colour for stayDuration seconds (float.MaxValue: for good).</summary>
	public void Add(object obj, Color c, float stayDuration)
	{
		float until = stayDuration >= float.MaxValue ? float.MaxValue : Time.time + stayDuration;
		entries.Add(new KeyValuePair<string, float>(obj.ToString(), until));
	}

	void Update()
	{
		entries.RemoveAll(e => e.Value < Time.time);
	}
}

public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake() { go = gameObject; }
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;

	/// <summary>Puts this object where the target shows on screen, in the UI camera's space.</summary>
	void LateUpdate()
	{
		if (target == null || gameCamera == null || uiCamera == null)
			return;
		Vector3 v = gameCamera.WorldToViewportPoint(target.position);
		transform.position = uiCamera.ViewportToWorldPoint(new Vector3(v.x, v.y, 0f));
	}
}
