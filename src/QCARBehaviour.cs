/*
 * Concrete QCAR behaviour that requires a Camera; its constructor supplies the AndroidUnityPlayer
 * kept in mAndroidUnityPlayer.
 */
using UnityEngine;


[RequireComponent(typeof(Camera))]
public class QCARBehaviour : QCARAbstractBehaviour
{
    QCARBehaviour()
    {
        mAndroidUnityPlayer = new AndroidUnityPlayer();
    }

    #region UNITY_PARENT_METHODS
    #endregion UNITY_PARENT_METHODS


    #region MEMBER_METHODS
    #endregion MEMBER_METHODS
}
