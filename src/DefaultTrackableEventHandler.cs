/*
 * Shows or hides this object's subtree by tracking state. Start registers the handler with the
 * TrackableBehaviour on the same object, which then calls OnTrackableStateChanged. Detected,
 * tracked and extended-tracked states enable every child Renderer and Collider, inactive children
 * included; every other state disables them. Each change is logged with the trackable's name.
 */
using UnityEngine;

///<summary>
///  A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler 
{ 
   #region PRIVATE_MEMBER_VARIABLES

    /// <summary>
    /// Set in Start; both tracking handlers read its TrackableName for the log line.
    /// </summary>
    private TrackableBehaviour mTrackableBehaviour;
    
    #endregion // PRIVATE_MEMBER_VARIABLES
    
    #region PUBLIC_METHODS

    /// <summary>
    ///  Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Only the new status matters; previousStatus is ignored, so a repeated state reapplies
        // the same enable flags.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }  
   #endregion // PUBLIC_METHODS
    
    #region PRIVATE_METHODS

    private void OnTrackingFound()
    {
        // Passing true also collects components on inactive children.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Enable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = true;
        
        // Enable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = true;

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }

    private void OnTrackingLost()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Disable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = false;

        // Disable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = false;

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
    
    #endregion // PRIVATE_METHODS
    #region UNTIEY_MONOBEHAVIOR_METHODS
  
    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour on this object, this handler is not registered for state
        // changes.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }
    
    #endregion // UNTIEY_MONOBEHAVIOR_METHODS
}
