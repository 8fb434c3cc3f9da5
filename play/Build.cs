using System;
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// Helpers that put a scene together the way a scene file would: objects by path, their
	/// components, and the inspector values set on them.
	/// </summary>
	static class Build
	{
		static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

		/// <summary>An object named by the last part of the path, child of the object named by
		/// the part before it, with these components added in order.</summary>
		public static GameObject O(string path, params Type[] components)
		{
			string[] parts = path.Split('/');
			GameObject go = new GameObject(parts[parts.Length - 1]);
			if (parts.Length > 1)
				go.transform.SetParentLocal(made[parts[parts.Length - 2]].transform);
			foreach (Type t in components)
				go.AddComponent(t);
			made[go.name] = go;
			return go;
		}

		/// <summary>The component T of the object last made with this name.</summary>
		public static T C<T>(string name) where T : Component { return made[name].GetComponent<T>(); }

		public static GameObject G(string name) { return made[name]; }

		public static GameObject At(this GameObject go, float x, float y, float z)
		{
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static GameObject Scale(this GameObject go, float x, float y, float z)
		{
			go.transform.localScale = new Vector3(x, y, z);
			return go;
		}

		public static GameObject Tag(this GameObject go, string tag)
		{
			go.tag = tag;
			return go;
		}

		public static GameObject Set<T>(this GameObject go, Action<T> set) where T : Component
		{
			set(go.GetComponent<T>());
			return go;
		}

		public static GameObject Label(this GameObject go, string text)
		{
			go.GetComponent<UILabel>().text = text;
			return go;
		}

		public static GameObject Off(this GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		/// <summary>A placeholder material: art is blank here, only its name is kept.</summary>
		public static Material M(string name) { return new Material(name); }

		/// <summary>A prefab: made outside the scene.</summary>
		public static GameObject Prefab(Func<GameObject> make) { return EngineHost.MakeAsset(make); }

		/// <summary>A UI root in pixels: a child camera (orthographic, one world unit per half
		/// screen height) and a UICamera, at the root's scale of one unit a pixel.</summary>
		public static GameObject UiRoot(string path, string cameraName, bool takesInput = true)
		{
			GameObject root = O(path).Scale(2f / EngineHost.ScreenHeight, 2f / EngineHost.ScreenHeight, 2f / EngineHost.ScreenHeight);
			GameObject camera = O(root.name + "/" + cameraName, typeof(Camera)).At(0f, 0f, -500f)
				.Set<Camera>(c => c.orthographic = true);
			if (takesInput)
				camera.AddComponent<UICamera>();
			return root;
		}

		/// <summary>A button: collider, UIButton and the scripts given, with a child Label.</summary>
		public static GameObject Button(string path, string label, params Type[] scripts)
		{
			GameObject go = O(path, typeof(Collider), typeof(UIButton));
			foreach (Type t in scripts)
				go.AddComponent(t);
			O(go.name + "/Label", typeof(UILabel)).Label(label);
			return go;
		}

		/// <summary>Named clips of the given lengths on the object's Animation.</summary>
		public static GameObject Clips(this GameObject go, params string[] names)
		{
			Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
			foreach (string name in names)
				animation.AddClip(new AnimationClip { length = 1f }, name);
			return go;
		}

		/// <summary>Turns off the T on the object named, and hands back go.</summary>
		/// <summary>A clip that slides the object from one local position to another.</summary>
		public static GameObject Slide(this GameObject go, string name, float length, Vector3 from, Vector3 to)
		{
			Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
			animation.AddClip(new AnimationClip { length = length, localPositions = new[] { from, to } }, name);
			return go;
		}

		public static GameObject Disable<T>(this GameObject go, string name) where T : Behaviour
		{
			made[name].GetComponent<T>().enabled = false;
			return go;
		}
	}
}
