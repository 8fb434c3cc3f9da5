/*
 * Concrete subclass of CylinderTargetAbstractBehaviour with no members;
 * VuforiaBehaviourComponentFactory.AddCylinderTargetBehaviour attaches it, so all its behaviour
 * comes from the base class.
 */
using UnityEngine;

public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
{
    #region PUBLIC_ACCESSOR_METHODS
    #endregion // PUBLIC_ACCESSOR_METHODS


    #region PROTECTED_UNITY_PARENT_METHODS
    #endregion // PROTECTED_UNITY_PARENT_METHODS


    #region PUBLIC_MEMBER_METHODS
    #endregion // PUBLIC_MEMBER_METHODS


    #region IEDITOR_TRACKABLE_BEHAVIOR_METHODS
    #endregion // IEDITOR_TRACKABLE_BEHAVIOR_METHODS


    #region PROTECTED_PARENT_METHODS
    #endregion // PROTECTED_PARENT_METHODS


    #region PRIVATE_MEMBER_METHODS
    #endregion PRIVATE_MEMBER_METHODS
}
