using UnityEngine;


/// <summary>
/// A custom handler that implements the TurnOff abstract behavior.
/// 
/// Changes made to this file could be overwritten when upgrading the Vuforia version.
/// </summary>
public class TurnOffBehaviour : TurnOffAbstractBehaviour
{
    #region UNITY_PARENT_METHODS

    void Awake ()
    {
        // The target's own MeshRenderer and MeshFilter are destroyed only when QCAR is enabled;
        // otherwise its mesh still draws.
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy(meshRenderer);
            
            MeshFilter meshFilter = GetComponent<MeshFilter>();
            Destroy(meshFilter);
        }
    }

    #endregion // UNITY_PARENT_METHODS
}
