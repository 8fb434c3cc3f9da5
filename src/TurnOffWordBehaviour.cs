using UnityEngine;


/// <summary>
/// A custom handler that removes the word's mesh renderer and text child at runtime.
/// </summary>
public class TurnOffWordBehaviour : MonoBehaviour
{
    #region UNITY_PARENT_METHODS

    void Awake ()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy (meshRenderer);
            
            // FindChild matches only a direct child named exactly "Text"; if there is none, only
            // the renderer is removed.
            Transform textTransform = transform.FindChild("Text");
            if (textTransform != null)
                Destroy (textTransform.gameObject);
        }
    }
    #endregion // UNITY_PARENT_METHODS
}
