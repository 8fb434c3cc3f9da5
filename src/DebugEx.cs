using UnityEngine;

public class DebugEx : MonoBehaviour {

	//Sends log messages to the console of the hosting web page
	public static void Log(object o)
	{
		// Calls the page's JavaScript function ConsoleAccess. The prefix carries the log level.
		Application.ExternalCall("ConsoleAccess", "Log: " + o);
	}
	public static void LogWarning(object o)
	{
		Application.ExternalCall("ConsoleAccess", "Warning: " + o);
	}
	public static void LogError(object o)
	{
		Application.ExternalCall("ConsoleAccess", "Error: " + o);
	}


}
