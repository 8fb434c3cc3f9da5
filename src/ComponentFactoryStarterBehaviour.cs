/*
 * In Awake, installs a VuforiaBehaviourComponentFactory as BehaviourComponentFactory.Instance, so
 * calls through that instance add the concrete behaviours defined alongside it.
 */
using UnityEngine;

public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
    #region PUBLIC_ACCESSOR_METHODS
    #endregion PUBLIC_ACCESSOR_METHODS

    #region PRIVATE_MEMBER_VARIABLES
    #endregion PRIVATE_MEMBER_VARIABLES

    #region UNITY_MONOBEHAVIOUR_METHODS

    void Awake()
    {
        BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
    }

    #endregion UNITY_MONOBEHAVIOUR_METHODS

    #region UNITY_PARENT_METHODS
    #endregion UNITY_PARENT_METHODS
}
