using UnityEngine;

/// <summary>
///   Cloud recognition behaviour built on CloudRecoAbstractBehaviour.
/// </summary>
public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
{
}
