using UnityEngine;

/// <summary>
/// The login window of the main menu. While Button_Login.showLogin is set it asks for the player's
/// name; logging in with a name closes it and logs the player in.
/// </summary>
public class LoginGUI : MonoBehaviour {
	public string loginName = string.Empty;
	private string typedName = string.Empty;

	void OnGUI () {
		if (!Button_Login.showLogin)
			return;

		GUILayout.Label("Player name:");
		typedName = GUILayout.TextField(typedName);
		if (GUILayout.Button("Log in") && typedName.Trim().Length > 0) {
			loginName = typedName.Trim();
			GameInfo.PLAYERNAME = loginName;
			Button_Login.isLoggedIn = true;
			Button_Login.showLogin = false;
		}
	}
}
