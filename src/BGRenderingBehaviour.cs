/*
 * Concrete subclass of BGRenderingAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;

public class BGRenderingBehaviour : BGRenderingAbstractBehaviour
{
    #region PUBLIC_METHODS

    #endregion PUBLIC_METHODS


    #region PROTECTED_UNITY_PARENT_METHODS
    #endregion PROTECTED_UNITY_PARENT_METHODS
}
