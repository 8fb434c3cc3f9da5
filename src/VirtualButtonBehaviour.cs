/*
 * Empty concrete VirtualButtonAbstractBehaviour, which the component factory's
 * AddVirtualButtonBehaviour attaches.
 */
using UnityEngine;

public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
{
    #region PUBLIC_ACCESSOR_METHODS
    #endregion // PUBLIC_ACCESSOR_METHODS


    #region PROTECTED_PARENT_METHODS
    #endregion // PROTECTED_PARENT_METHODS
}
