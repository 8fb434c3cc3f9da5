/*
 * Concrete subclass of DataSetLoadAbstractBehaviour that declares nothing, so every behaviour it
 * has comes from the base class.
 */
using UnityEngine;

public class DataSetLoadBehaviour : DataSetLoadAbstractBehaviour
{
    #region PUBLIC_METHODS

    #endregion PUBLIC_METHODS


    #region PROTECTED_MEMBER_VARIABLES

    #endregion // PROTECTED_MEMBER_VARIABLES


    #region PROTECTED_UNITY_PARENT_METHODS

    #endregion // PROTECTED_UNITY_PARENT_METHODS


    #region INTERNAL_METHODS

    #endregion // INTERNAL_METHODS
}
