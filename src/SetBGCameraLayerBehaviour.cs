/*
 * Empty subclass of SetBGCameraLayerAbstractBehaviour; RequireComponent adds a Camera.
 */
using UnityEngine;


[RequireComponent(typeof(Camera))]
public class SetBGCameraLayerBehaviour : SetBGCameraLayerAbstractBehaviour
{
    #region UNITY_PARENT_METHODS
    #endregion // UNITY_PARENT_METHODS
}
