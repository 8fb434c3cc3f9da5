/*
 * Implements IBehaviourComponentFactory by mapping each requested abstract behaviour to its
 * concrete subclass here and attaching it with AddComponent, returning the new component typed as
 * the base. ComponentFactoryStarterBehaviour installs an instance as
 * BehaviourComponentFactory.Instance, so code written against the abstract types gets these
 * subclasses.
 */
using UnityEngine;


/// <summary>
/// This factory creates Vuforia components using MonoBehaviour extension
/// </summary>

public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
{
    #region PUBLIC_METHODS
    
    public MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject) 
    { 
        // Once started, MaskOutBehaviour swaps the object's materials for its mask material when
        // QCAR is enabled.
        return gameObject.AddComponent<MaskOutBehaviour>(); 
    }
    
    
    public VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(
                                                         GameObject gameObject)
    { 
        return gameObject.AddComponent<VirtualButtonBehaviour>(); 
    }
    
    
    public TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject)
    { 
        // On an active object, adding it runs its Awake, which removes the MeshRenderer and
        // MeshFilter when QCAR is enabled.
        return gameObject.AddComponent<TurnOffBehaviour>(); 
    }
    
    
    public ImageTargetAbstractBehaviour AddImageTargetBehaviour(
                                                            GameObject gameObject)
    {
        return gameObject.AddComponent<ImageTargetBehaviour>();
    }

    public MarkerAbstractBehaviour AddMarkerBehaviour(GameObject gameObject)
    {
        return gameObject.AddComponent<MarkerBehaviour>();
    }
    
    public MultiTargetAbstractBehaviour AddMultiTargetBehaviour(
                                                            GameObject gameObject)
    {
        return gameObject.AddComponent<MultiTargetBehaviour>();
    }


    public CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(
                                                           GameObject gameObject)
    {
        return gameObject.AddComponent<CylinderTargetBehaviour>();
    }


    public WordAbstractBehaviour AddWordBehaviour(GameObject gameObject)
    {
        // Adds WordBehaviour; TurnOffWordBehaviour is a plain MonoBehaviour that this factory does
        // not create.
        return gameObject.AddComponent<WordBehaviour>();
    }

    #endregion // PUBLIC_METHODS
}
