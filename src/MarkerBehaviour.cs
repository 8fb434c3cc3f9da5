/*
 * Concrete subclass of MarkerAbstractBehaviour with no members;
 * VuforiaBehaviourComponentFactory.AddMarkerBehaviour attaches it to a GameObject.
 */
using UnityEngine;

public class MarkerBehaviour : MarkerAbstractBehaviour
{
    #region PUBLIC_METHODS

    #endregion PUBLIC_METHODS


    #region IEditorTrackableBehaviour_SETTERS

    #endregion // IEditorTrackableBehaviour_SETTERS


    #region UNITY_PARENT_METHODS
    #endregion UNITY_PARENT_METHODS


    #region PRIVATE_METHODS
    #endregion // PRIVATE_METHODS
}
