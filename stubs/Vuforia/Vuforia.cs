// Stand-in for the Vuforia AR kit: a device stand-in. The AR camera behaviour starts and updates
// its player, trackables keep a tracking status that the host changes (as the device would) and
// tell their registered handlers, and the component factory is what the starter installs.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IAndroidUnityPlayer
{
	void Start();
	void Update();
}

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public interface IBehaviourComponentFactory
{
	MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject);
	VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(GameObject gameObject);
	TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject);
	ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject);
	MarkerAbstractBehaviour AddMarkerBehaviour(GameObject gameObject);
	MultiTargetAbstractBehaviour AddMultiTargetBehaviour(GameObject gameObject);
	CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(GameObject gameObject);
	WordAbstractBehaviour AddWordBehaviour(GameObject gameObject);
}

public static class BehaviourComponentFactory
{
	public static IBehaviourComponentFactory Instance { get; set; }
}

public static class QCARRuntimeUtilities
{
	/// <summary>The device stand-in always has a working AR camera.</summary>
	public static bool IsQCAREnabled() { return true; }
}

public class QCARAbstractBehaviour : MonoBehaviour
{
	protected IAndroidUnityPlayer mAndroidUnityPlayer;
	bool tracking;

	void Start()
	{
		if (mAndroidUnityPlayer != null)
			mAndroidUnityPlayer.Start();
	}

	/// <summary>On its first frame the camera's tracker reports every target it does not see.</summary>
	void Update()
	{
		if (mAndroidUnityPlayer != null)
			mAndroidUnityPlayer.Update();
		if (tracking)
			return;
		tracking = true;
		foreach (GameObject go in EngineHost.SceneObjects())
		{
			TrackableBehaviour target = go.GetComponent<TrackableBehaviour>();
			if (target != null && go.activeInHierarchy && target.CurrentStatus == TrackableBehaviour.Status.UNKNOWN)
				target.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
		}
	}

	void OnDestroy()
	{
		IDisposable player = mAndroidUnityPlayer as IDisposable;
		if (player != null)
			player.Dispose();
	}
}

public class TrackableBehaviour : MonoBehaviour
{
	public enum Status { NOT_FOUND, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }

	readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
	Status status = Status.UNKNOWN;

	/// <summary>
	/// The name here is the game object's name; in Vuforia it is the target's name from its
	/// dataset, which need not match the game object's name.
	/// </summary>
	public string TrackableName { get { return gameObject.name; } }
	public Status CurrentStatus { get { return status; } }

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		handlers.Add(handler);
	}

	/// <summary>The device's side: the target's tracking changed.</summary>
	public void SetStatus(Status newStatus)
	{
		Status previous = status;
		status = newStatus;
		foreach (ITrackableEventHandler h in handlers.ToArray())
			h.OnTrackableStateChanged(previous, newStatus);
	}
}

public class ImageTargetAbstractBehaviour : TrackableBehaviour { }
public class MultiTargetAbstractBehaviour : TrackableBehaviour { }
public class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
public class MarkerAbstractBehaviour : TrackableBehaviour { }
public class WordAbstractBehaviour : TrackableBehaviour { }

public class MaskOutAbstractBehaviour : MonoBehaviour
{
	public Material maskMaterial;
}

public class TurnOffAbstractBehaviour : MonoBehaviour { }
public class VirtualButtonAbstractBehaviour : MonoBehaviour { }
public class BGRenderingAbstractBehaviour : MonoBehaviour { }
public class CloudRecoAbstractBehaviour : MonoBehaviour { }
public class DataSetLoadAbstractBehaviour : MonoBehaviour { }
public class KeepAliveAbstractBehaviour : MonoBehaviour { }
public class SetBGCameraLayerAbstractBehaviour : MonoBehaviour { }
public class TextRecoAbstractBehaviour : MonoBehaviour { }
public class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
public class WebCamAbstractBehaviour : MonoBehaviour { }
