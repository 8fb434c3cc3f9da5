using UnityEngine;

/* ITWEEN INFO: CLICKABLE LINK TO GO ALONGSIDE THE iTWEEN EXAMPLE SCENES */
//Opens a new Browser window to http://itween.pixelplacement.com

public class SampleInfo : MonoBehaviour {
	/// <summary>
	/// OnGUI runs once per GUI event, and the button returns true only on the click event, so the
	/// page opens once per click.
	/// </summary>
	void OnGUI () {
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		GUILayout.BeginHorizontal();
		GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		if(GUILayout.Button("http://itween.pixelplacement.com")){
			Application.OpenURL("http://itween.pixelplacement.com");
		}
		GUILayout.EndHorizontal();
	}
}
