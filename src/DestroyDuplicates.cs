using UnityEngine;

public class DestroyDuplicates : MonoBehaviour {

	/// <summary>
	/// Being logged in means this scene loaded before, so this extra copy is removed.
	/// </summary>
	void Awake () {
		if (Button_Login.isLoggedIn) {
			Destroy (gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
