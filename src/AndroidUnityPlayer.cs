/*
 * Satisfies IAndroidUnityPlayer and IDisposable with Start, Update and Dispose bodies that do
 * nothing.
 */
using System;
using UnityEngine;


internal class AndroidUnityPlayer : IAndroidUnityPlayer, IDisposable
{
    #region PUBLIC_MEMBERS

    public void Start ()
    {

    }

    public void Update ()
    {
    } 

    public void Dispose()
    {
    }

    #endregion
}
