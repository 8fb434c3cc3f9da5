using UnityEngine;

public class MenuSettings : MonoBehaviour {

	public static bool playMusic = true;
	public static bool playSfx = true;

	// Use this for initialization
	void Start () {

	}

	void Awake () {
		// Keeps the "MenuSettings" object across scenes. The static flags persist regardless.
		DontDestroyOnLoad(GameObject.Find("MenuSettings"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
