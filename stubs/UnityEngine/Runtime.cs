// Stand-ins for the Unity engine's runtime services: Time, Input (state the host sets),
// Application (scene loads at the end of the frame, quit), PlayerPrefs (kept in a file),
// Resources (a registry the host fills) and Debug (standard output).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return EngineHost.DeltaTime; } }
		public static int frameCount { get { return EngineHost.FrameCount; } }
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool buttonHeld, buttonUpThisFrame;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only the left button is tracked, whereas Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUpThisFrame; }

		/// <summary>
		/// An axis the host has not set reads 0 here, whereas Unity throws for an axis that is not
		/// set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}
	}

	public static class Application
	{
		public static bool isLoadingLevel { get { return EngineHost.Loading; } }
		public static int loadedLevel { get { return EngineHost.LoadedLevel; } }
		public static string loadedLevelName { get { return EngineHost.LoadedLevelName; } }

		public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }
		public static void Quit() { EngineHost.Quit(); }
		public static void OpenURL(string url) { Console.WriteLine("[open URL] " + url); }

		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("[page call] " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	/// <summary>Preferences held in memory and written to EngineHost.PlayerPrefsFile, one
	/// "key TAB value" line each, on Save and on quit.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != EngineHost.PlayerPrefsFile)
				{
					values = new Dictionary<string, string>();
					loadedFrom = EngineHost.PlayerPrefsFile;
					if (File.Exists(loadedFrom))
						foreach (string line in File.ReadAllLines(loadedFrom))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 2)
								values[parts[0]] = parts[1];
						}
				}
				return values;
			}
		}

		/// <summary>Reads the file again on the next use, as a new run of the program would.</summary>
		internal static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? Unescape(v) : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = Escape(value); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Values)
				lines.Add(p.Key + "\t" + p.Value);
			File.WriteAllLines(EngineHost.PlayerPrefsFile, lines);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = EngineHost.LoadResource(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
