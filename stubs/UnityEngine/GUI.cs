// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout): each OnGUI pass records
// the controls drawn, so the host can read them, and a button or text field answers the press
// or the typing that the host queued for the next pass.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly List<string> drawn = new List<string>();
		internal static string pendingButton;
		internal static string pendingText;
		internal static bool buttonTaken;

		public static bool Button(Rect position, string text) { return Press(text); }

		internal static bool Press(string text)
		{
			drawn.Add("[" + text + "]");
			if (pendingButton != null && pendingButton == text)
			{
				pendingButton = null;
				buttonTaken = true;
				return true;
			}
			return false;
		}

		internal static string Field(string text)
		{
			if (pendingText != null)
			{
				text = pendingText;
				pendingText = null;
			}
			drawn.Add("[text: " + text + "]");
			return text;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text) { GUI.drawn.Add(text); }
		public static bool Button(string text) { return GUI.Press(text); }
		public static string TextField(string text) { return GUI.Field(text); }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
