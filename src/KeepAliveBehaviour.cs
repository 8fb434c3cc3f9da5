/*
 * Empty subclass of KeepAliveAbstractBehaviour; RequireComponent makes Unity add a QCARBehaviour
 * alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(QCARBehaviour))]
public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
{
    #region PUBLIC_MEMBER_METHODS

    #endregion PUBLIC_MEMBER_METHODS


    #region UNITY_PARENT_METHODS
    #endregion UNITY_PARENT_METHODS
}
