/*
 * Concrete subclass of TextRecoAbstractBehaviour whose regions declare nothing, so all of its
 * behaviour is inherited from the base class.
 */
using UnityEngine;

public class TextRecoBehaviour : TextRecoAbstractBehaviour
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
}
