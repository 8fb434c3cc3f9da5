/*
 * When QCAR is enabled, Start replaces every material slot on this object's renderer with
 * maskMaterial, keeping the slot count.
 */
using UnityEngine;


/// <summary>
/// A custom handler that implements the MaskOut abstract behavior.
/// </summary>
public class MaskOutBehaviour : MaskOutAbstractBehaviour
{
    #region UNITY_PARENT_METHODS

    void Start() 
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            int numMaterials = renderer.materials.Length;
            // One slot is set directly; otherwise a same-length array is filled, e.g. three slots
            // become three references to maskMaterial.
            if (numMaterials == 1) 
            {
                renderer.sharedMaterial = maskMaterial;
            }
            else
            {
                Material[] maskMaterials = new Material[numMaterials];
                for (int i = 0; i < numMaterials; i++)
                {
                    maskMaterials[i] = maskMaterial;
                }
                renderer.sharedMaterials = maskMaterials;
            }
        }
    }
    #endregion UNITY_PARENT_METHODS
}
