/*
 * Empty subclass of WebCamAbstractBehaviour; RequireComponent makes Unity add a Camera alongside
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class WebCamBehaviour : WebCamAbstractBehaviour
{
    #region PUBLIC_METHODS

    #endregion PUBLIC_METHODS


    #region PROTECTED_METHODS
    #endregion PROTECTED_METHODS
}
