/*
 * Concrete subclass of ImageTargetAbstractBehaviour with no members, attached by
 * VuforiaBehaviourComponentFactory.AddImageTargetBehaviour; all behaviour comes from the base
 * class.
 */
using UnityEngine;

public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
{
    #region PUBLIC_METHODS

    #endregion PUBLIC_METHODS


    #region IEditorTrackableBehaviour_SETTERS

    #endregion // IEditorTrackableBehaviour_SETTERS


    #region PROTECTED_METHODS

    #endregion // PROTECTED_METHODS


    #region PROTECTED_UNITY_PARENT_METHODS
    #endregion // PROTECTED_UNITY_PARENT_METHODS


    #region PRIVATE_METHODS
    #endregion // PRIVATE_METHODS
}
