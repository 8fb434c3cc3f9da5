using UnityEngine;

/// <summary>
/// A class to extend functions of the unity GameObject.
/// </summary>
public static class MethodExtensionForMonoBehaviourTransform
{
	/// <summary>
	/// Gets a component that exists on the child, but if one does not exist, adds and returns a new one.
	/// </summary>
	/// <returns>The component of the object you want. Either it is already assigned to the child or it's new.</returns>
	/// <param name="child">The child object you are trying to obtain the component from.</param>
	/// <typeparam name="T">The 1st type parameter. The type of the component you want to obtain.</typeparam>
	public static T GetOrAddComponent<T>(this Component child) where T : Component
    {
        T result = child.GetComponent<T>();
        // Adds to the child's GameObject, so the returned component always sits on that same
        // object.
        if (result == null)
        {
            result = child.gameObject.AddComponent<T>();
        }
        return result;
    }
}
