using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// The start: does the engine host's part. It loads the scene named on the command line and
	/// reads commands, one a line, from standard input until their end or until the game quits.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			EngineHost.LoadLevel(args.Length > 0 ? args[0] : "MainMenu");
			string line;
			while (!EngineHost.QuitRequested && (line = Console.In.ReadLine()) != null)
			{
				string output = Player.Run(line);
				if (output.Length > 0)
					Console.Write(output);
			}
			return 0;
		}
	}

	/// <summary>
	/// The commands. Each input is delivered as the engine's input modules deliver it and is
	/// followed by one frame.
	/// </summary>
	public static class Player
	{
		public static string Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return string.Empty;
			string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				case "frames": Frames(int.Parse(rest)); return string.Empty;
				case "click": return Click(rest);
				case "press": return Press(rest, true);
				case "release": return Press(rest, false);
				case "mouse":
					string[] xy = rest.Split(' ');
					Mouse(Number(xy[0]), Number(xy[1]));
					return string.Empty;
				case "slide":
					int s = rest.LastIndexOf(' ');
					return Slide(rest.Substring(0, s), Number(rest.Substring(s + 1)));
				case "check":
					int c = rest.LastIndexOf(' ');
					return Check(rest.Substring(0, c), rest.Substring(c + 1) == "on");
				case "show": return Show();
				case "type":
					EngineHost.TypeGuiText(rest);
					EngineHost.Frame();
					return string.Empty;
				case "gui": return EngineHost.PressGuiButton(rest) ? string.Empty : "no OnGUI button " + rest + "\n";
				case "touch": Touch(); return string.Empty;
				case "swipe":
					string[] d = rest.Split(' ');
					Swipe(Number(d[0]), Number(d[1]));
					return string.Empty;
				case "pinch": Pinch(Number(rest)); return string.Empty;
				case "track":
					int t = rest.LastIndexOf(' ');
					return Track(rest.Substring(0, t), rest.Substring(t + 1) == "found");
				case "wheel":
					EngineHost.SetAxis("Mouse ScrollWheel", Number(rest));
					EngineHost.Frame();
					return string.Empty;
				default: return "unknown command: " + words[0] + "\n";
			}
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
				EngineHost.Frame();
		}

		/// <summary>The active object of that name whose UI takes input (the first of them), or
		/// why there is none.</summary>
		static GameObject Target(string name, out string refusal)
		{
			refusal = "no active object named " + name + "\n";
			GameObject first = null;
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.name != name || !go.activeInHierarchy)
					continue;
				UICamera ui = UiCameraOf(go);
				string why = null;
				if (ui != null && (!ui.enabled || (ui.camera != null && !ui.camera.enabled)))
					why = name + " takes no input: its UI camera is off\n";
				else if (!Seen(go))
					why = name + " is not on the screen\n";
				if (why == null)
				{
					refusal = null;
					return go;
				}
				if (first == null)
				{
					first = go;
					refusal = why;
				}
			}
			return first;
		}

		/// <summary>The UICamera of the nearest enclosing object that holds one.</summary>
		static UICamera UiCameraOf(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				UICamera[] found = t.gameObject.GetComponentsInChildren<UICamera>(true);
				if (found.Length > 0)
					return found[0];
			}
			return null;
		}

		static string ButtonRefusal(GameObject go)
		{
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && (!button.isEnabled || !button.enabled))
				return go.name + " is disabled\n";
			return null;
		}

		/// <summary>Hands the input to the object of that name that takes it and runs a frame, or
		/// says why no object took it.</summary>
		static string Deliver(string name, bool throughButton, Action<GameObject> input)
		{
			// As in the engine, the scripts of a newly loaded scene have started before input reaches them.
			EngineHost.RunStarts();
			string refusal;
			GameObject go = Target(name, out refusal);
			if (refusal == null && throughButton)
				refusal = ButtonRefusal(go);
			if (refusal != null)
				return refusal;
			input(go);
			EngineHost.Frame();
			return string.Empty;
		}

		public static string Click(string name) { return Deliver(name, true, go => go.SendMessage("OnClick")); }

		/// <summary>The mouse button goes down or up whether or not NAME takes the press.</summary>
		public static string Press(string name, bool down)
		{
			EngineHost.MouseButton(down);
			string refusal = Deliver(name, true, go => go.SendMessage("OnPress", down));
			if (refusal.Length > 0)
				EngineHost.Frame();
			return refusal;
		}

		public static void Mouse(float x, float y)
		{
			EngineHost.SetMousePosition(x, y);
			EngineHost.Frame();
		}

		public static string Slide(string name, float value) { return Deliver(name, false, go => go.GetComponent<UISlider>().sliderValue = value); }

		public static string Check(string name, bool on) { return Deliver(name, false, go => go.GetComponent<UICheckbox>().isChecked = on); }

		/// <summary>A finger lifted from the screen.</summary>
		public static void Touch()
		{
			EasyTouch.SetTouchCount(0);
			EasyTouch.RaiseTouchUp(new Gesture());
			EngineHost.Frame();
		}

		/// <summary>A drag across the screen by (dx, dy), the mouse axes for its frame, ending
		/// with the finger lifted.</summary>
		public static void Swipe(float dx, float dy)
		{
			EasyTouch.SetTouchCount(1);
			EngineHost.SetAxis("Mouse X", dx);
			EngineHost.SetAxis("Mouse Y", dy);
			EasyTouch.RaiseSwipe(new Gesture { deltaPosition = new Vector2(dx, dy) });
			EngineHost.Frame();
			Touch();
		}

		/// <summary>Two fingers moving apart by d (zoom in) or together by -d (zoom out), then
		/// lifted.</summary>
		public static void Pinch(float d)
		{
			EasyTouch.SetTouchCount(2);
			Gesture g = new Gesture { deltaPinch = System.Math.Abs(d) };
			if (d > 0)
				EasyTouch.RaisePinchOut(g);
			else
				EasyTouch.RaisePinchIn(g);
			EngineHost.Frame();
			Touch();
		}

		/// <summary>The AR device sees the target, or loses it.</summary>
		public static string Track(string name, bool found)
		{
			GameObject go = GameObject.Find(name);
			TrackableBehaviour target = go == null ? null : go.GetComponent<TrackableBehaviour>();
			if (target == null)
				return "no tracked target named " + name + "\n";
			target.SetStatus(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
			EngineHost.Frame();
			return string.Empty;
		}

		/// <summary>What the screen shows: the active labels not faded out by object name, their
		/// buttons' active sprites, the HUD texts and the OnGUI controls.</summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy || !Seen(go))
					continue;
				string name = go.name == "Label" && go.transform.parent != null ? go.transform.parent.gameObject.name + "/Label" : go.name;
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && label.color.a > 0f && label.text.Length > 0)
				{
					sb.Append(name).Append(": ").Append(OneLine(label.text)).Append('\n');
					if (name.EndsWith("/Label") && go.transform.parent.GetComponent<UIButton>() != null)
						Sprites(sb, go.transform.parent.gameObject);
				}
				HUDText hud = go.GetComponent<HUDText>();
				if (hud != null)
					foreach (KeyValuePair<string, float> e in hud.entries)
						sb.Append("hud ").Append(name).Append(": ").Append(OneLine(e.Key)).Append('\n');
			}
			if (EngineHost.GuiControls.Count > 0)
				sb.Append("gui: ").Append(string.Join(" ", EngineHost.GuiControls)).Append('\n');
			return sb.ToString();
		}

		/// <summary>A button's active sprites by name, such as a level's lock and badges.</summary>
		static void Sprites(StringBuilder sb, GameObject button)
		{
			List<string> names = new List<string>();
			foreach (Transform child in button.transform)
				if (child.gameObject.activeSelf && child.GetComponent<UISprite>() != null)
					names.Add(child.gameObject.name);
			if (names.Count > 0)
				sb.Append("sprites ").Append(button.name).Append(": ").Append(string.Join(" ", names)).Append('\n');
		}

		/// <summary>Whether the object shows: the camera of its UI (the nearest one in its
		/// hierarchy), if it has one, is on and has the object in view.</summary>
		static bool Seen(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				Camera[] found = t.gameObject.GetComponentsInChildren<Camera>(true);
				if (found.Length > 0)
				{
					Vector3 v = found[0].WorldToViewportPoint(go.transform.position);
					return found[0].enabled && found[0].gameObject.activeInHierarchy && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
				}
			}
			return true;
		}

		static string OneLine(string text) { return text.Replace("\n", " | "); }
	}
}
