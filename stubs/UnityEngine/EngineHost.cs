// Stand-in for the Unity engine's player loop: what the host program (play/) drives. It keeps
// the objects of the loaded scene, the scene and resource registries that the host fills, and
// runs a frame: triggers, Start, Update, coroutines, animations, LateUpdate, OnGUI, then the
// destroys and the scene load asked for during the frame. Time advances a fixed step per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("play")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float DeltaTime = 0.05f;
		public static int ScreenWidth = 1024;
		public static int ScreenHeight = 768;
		public static string PlayerPrefsFile = "PlayerPrefs.txt";
		public static bool QuitRequested { get; private set; }
		/// <summary>Exceptions that scripts threw; the engine logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static bool CreatingAsset;
		internal static int Deferring;
		internal static bool Loading;
		internal static int FrameCount;
		internal static int LoadedLevel = -1;
		internal static string LoadedLevelName = string.Empty;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> waitingAwake = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Animation> animations = new List<Animation>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> resourceMakers = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static string requestedLevel;

		// ---- what the host sets up ----

		/// <summary>Scenes get build indexes in the order they are registered.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!sceneBuilders.ContainsKey(name))
				sceneNames.Add(name);
			sceneBuilders[name] = build;
		}

		public static void RegisterResource(string path, Func<Object> make) { resourceMakers[path] = make; }

		/// <summary>Builds objects that are not in the scene (prefabs): they get no messages and
		/// are found by no search until they are instantiated.</summary>
		public static T MakeAsset<T>(Func<T> make)
		{
			bool was = CreatingAsset;
			CreatingAsset = true;
			try { return make(); }
			finally { CreatingAsset = was; }
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					yield return go;
		}

		// ---- input the host feeds ----

		public static void SetMousePosition(float x, float y) { Input.mouse = new Vector3(x, y, 0f); }

		public static void MouseButton(bool down)
		{
			if (!down && Input.buttonHeld)
				Input.buttonUpThisFrame = true;
			Input.buttonHeld = down;
		}

		/// <summary>Sets an input axis for the next frame only.</summary>
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		/// <summary>Queues a press of the OnGUI button with this label for the next frame and runs
		/// it; false when no such button was drawn.</summary>
		public static bool PressGuiButton(string label)
		{
			GUI.pendingButton = label;
			GUI.buttonTaken = false;
			Frame();
			GUI.pendingButton = null;
			return GUI.buttonTaken;
		}

		/// <summary>Text for the OnGUI text field drawn in the next frame; if none is drawn, it is lost.</summary>
		public static void TypeGuiText(string text) { GUI.pendingText = text; }

		public static IList<string> GuiControls { get { return GUI.drawn.AsReadOnly(); } }

		// ---- the loop ----

		/// <summary>Loads a scene at once, as at start-up.</summary>
		public static void LoadLevel(string name)
		{
			requestedLevel = null;
			DoLoad(name);
		}

		public static void Frame()
		{
			FrameCount++;
			Time.now += DeltaTime;
			// Triggers are tested once per frame and no script ever gets FixedUpdate; Unity runs
			// physics and FixedUpdate on their own fixed step, zero or more times a frame.
			Physics();
			RunStarts();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb))
					Call(mb, "Update");
			StepCoroutines();
			foreach (Animation a in animations.ToArray())
				if (!a.destroyed && a.gameObject.activeInHierarchy)
					a.Tick(DeltaTime);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb))
					Call(mb, "LateUpdate");
			GUI.drawn.Clear();
			// Each script's OnGUI runs once a frame here; Unity calls it once for each GUI event,
			// often several times a frame.
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb))
					Call(mb, "OnGUI");
			GUI.pendingText = null;
			DestroyDue();
			Input.buttonUpThisFrame = false;
			Input.axes.Clear();
			if (requestedLevel != null)
			{
				string name = requestedLevel;
				requestedLevel = null;
				DoLoad(name);
			}
		}

		/// <summary>Destroys every object, kept ones too, and forgets what the frames did; for a
		/// fresh start in the same process. Registries stay.</summary>
		public static void Reset()
		{
			while (objects.Count > 0)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null)
						DestroyNow(go);
			behaviours.Clear();
			waitingAwake.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			animations.Clear();
			touching.Clear();
			resources.Clear();
			Errors.Clear();
			requestedLevel = null;
			QuitRequested = false;
			LoadedLevel = -1;
			LoadedLevelName = string.Empty;
			Input.axes.Clear();
			Input.buttonHeld = Input.buttonUpThisFrame = false;
			GUI.drawn.Clear();
			GUI.pendingButton = GUI.pendingText = null;
			PlayerPrefs.Reload();
			Time.now = 0;
			FrameCount = 0;
		}

		internal static void RequestLoad(string name)
		{
			if (!sceneBuilders.ContainsKey(name))
				throw new UnityException("Level '" + name + "' is not in the build");
			requestedLevel = name;
		}

		static void DoLoad(string name)
		{
			Action build;
			if (!sceneBuilders.TryGetValue(name, out build))
				throw new UnityException("Level '" + name + "' is not in the build");
			foreach (GameObject go in objects.ToArray())
				if (go.keptOnLoad && go.transform.parent != null && !Kept(go.transform.parent.gameObject))
					go.transform.parent = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed)
					DestroyNow(go);
			Loading = true;
			LoadedLevelName = name;
			LoadedLevel = sceneNames.IndexOf(name);
			Deferring++;
			try { build(); }
			finally { Deferring--; }
			foreach (MonoBehaviour mb in waitingAwake.ToArray())
				if (mb.gameObject.activeInHierarchy && !mb.gameObject.isAsset)
					Awake(mb);
			Loading = false;
			DestroyDue();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb))
					Call(mb, "OnLevelWasLoaded", LoadedLevel);
		}

		static bool Kept(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.gameObject.keptOnLoad)
					return true;
			return false;
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb))
					Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		// ---- objects and scripts ----

		internal static void Register(GameObject go)
		{
			if (!go.isAsset)
				objects.Add(go);
		}

		internal static void Added(MonoBehaviour mb)
		{
			behaviours.Add(mb);
			if (mb.gameObject.isAsset || Deferring > 0 || !mb.gameObject.activeInHierarchy)
				waitingAwake.Add(mb);
			else
				Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			waitingAwake.Remove(mb);
			if (mb.awoken || mb.destroyed)
				return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				Call(mb, "OnEnable");
		}

		/// <summary>Wakes the scripts of a new hierarchy, parents first.</summary>
		internal static void Awaken(GameObject root)
		{
			if (!root.activeInHierarchy || Deferring > 0)
				return;
			foreach (Component c in root.components.ToArray())
				if (c is MonoBehaviour)
					Awake((MonoBehaviour)c);
			foreach (Transform child in root.transform)
				Awaken(child.gameObject);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset || Deferring > 0)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
					continue;
				if (nowActive && !mb.awoken)
					Awake(mb);
				else if (mb.awoken && mb.enabled)
				{
					Call(mb, nowActive ? "OnEnable" : "OnDisable");
					if (!nowActive)
						StopCoroutines(mb);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, nowActive);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy;
		}

		internal static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
		}

		static void DestroyDue()
		{
			Object[] due = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object obj in due)
				DestroyNow(obj);
		}

		internal static void ScheduleDestroy(Object obj) { toDestroy.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c);
				go.destroyed = true;
				go.transform.SetParentLocal(null);
				objects.Remove(go);
				return;
			}
			Component comp = (Component)obj;
			DestroyComponent(comp);
			comp.gameObject.components.Remove(comp);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.destroyed)
			{
				if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
					Call(mb, "OnDisable");
				if (mb.awoken)
					Call(mb, "OnDestroy");
				StopCoroutines(mb);
				behaviours.Remove(mb);
				waitingAwake.Remove(mb);
			}
			c.destroyed = true;
		}

		internal static Object LoadResource(string path)
		{
			Object o;
			if (resources.TryGetValue(path, out o))
				return o;
			Func<Object> make;
			if (!resourceMakers.TryGetValue(path, out make))
				return null;
			o = MakeAsset(make);
			resources[path] = o;
			return o;
		}

		internal static void Animating(Animation a)
		{
			if (!animations.Contains(a))
				animations.Add(a);
		}

		// ---- messages ----

		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (messages.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
					{
						found = m;
						break;
					}
			messages[key] = found;
			return found;
		}

		/// <summary>Calls a script's message method if it has one; an exception is logged and
		/// kept in Errors, and the frame goes on, as in the engine.</summary>
		internal static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMessage(mb.GetType(), name);
			if (m == null)
				return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				object result = m.Invoke(mb, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null)
					StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.WriteLine("Error: " + e.InnerException.GetType().Name + " in " + mb.GetType().Name + "." + name + ": " + e.InnerException.Message);
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine { host = mb };
			co.stack.Push(routine);
			Advance(co);
			if (!co.done)
				coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.host == mb)
				{
					co.done = true;
					coroutines.Remove(co);
				}
		}

		static void Advance(Coroutine co)
		{
			co.waitingOn = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Errors.Add(e);
					Console.WriteLine("Error: " + e.GetType().Name + " in coroutine of " + co.host.GetType().Name + ": " + e.Message);
					Console.Error.WriteLine(e);
					more = false;
					co.stack.Clear();
					break;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				co.resumeAt = Time.now;
				co.yieldFrame = FrameCount;
				if (y is Coroutine)
					co.waitingOn = y;
				else if (y is WaitForSeconds)
					co.resumeAt = Time.now + ((WaitForSeconds)y).seconds;
				return;
			}
			co.done = true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.host.destroyed || !co.host.gameObject.activeInHierarchy)
				{
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				if (co.yieldFrame >= FrameCount || Time.now + 1e-4 < co.resumeAt)
					continue;
				Coroutine waited = co.waitingOn as Coroutine;
				if (waited != null && !waited.done)
					continue;
				Advance(co);
				if (co.done)
					coroutines.Remove(co);
			}
		}

		// ---- triggers ----

		/// <summary>Sphere and capsule colliders that overlap, one of them a trigger, get
		/// OnTriggerEnter when they start to and OnTriggerExit when they stop.</summary>
		static void Physics()
		{
			// Unlike Unity, no Rigidbody is needed for trigger messages, OnTriggerStay is never
			// sent, and only sphere and capsule colliders are tested, so box and mesh colliders
			// never trigger.
			List<Collider> live = new List<Collider>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if ((c is SphereCollider || c is CapsuleCollider) && !c.destroyed && ((Collider)c).enabled)
							live.Add((Collider)c);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in now)
				if (touching.Add(p))
				{
					p.Key.gameObject.SendMessage("OnTriggerEnter", p.Value);
					p.Value.gameObject.SendMessage("OnTriggerEnter", p.Key);
				}
			foreach (KeyValuePair<Collider, Collider> p in new List<KeyValuePair<Collider, Collider>>(touching))
				if (!now.Contains(p))
				{
					touching.Remove(p);
					if (live.Contains(p.Key) && live.Contains(p.Value))
					{
						p.Key.gameObject.SendMessage("OnTriggerExit", p.Value);
						p.Value.gameObject.SendMessage("OnTriggerExit", p.Key);
					}
				}
		}

		/// <summary>Each collider as a segment (a point for a sphere) and a radius, in world space.</summary>
		static float Shape(Collider c, out Vector3 from, out Vector3 to)
		{
			Vector3 s = c.transform.lossyScale;
			from = to = c.transform.position;
			CapsuleCollider capsule = c as CapsuleCollider;
			if (capsule == null)
				return ((SphereCollider)c).radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			float radius = capsule.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float half = Math.Max(0f, capsule.height * Math.Abs(s.y) / 2f - radius);
			from -= c.transform.up * half;
			to += c.transform.up * half;
			return radius;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 a0, a1, b0, b1;
			float reach = Shape(a, out a0, out a1) + Shape(b, out b0, out b1);
			if (a0 == a1)
				return Vector3.Distance(a0, Closest(b0, b1, a0)) < reach;
			return Vector3.Distance(b0, Closest(a0, a1, b0)) < reach && Vector3.Distance(b1, Closest(a0, a1, b1)) < reach;
		}

		static Vector3 Closest(Vector3 from, Vector3 to, Vector3 p)
		{
			Vector3 d = to - from;
			float t = d.sqrMagnitude == 0f ? 0f : Mathf.Clamp01(Vector3.Dot(p - from, d) / d.sqrMagnitude);
			return from + d * t;
		}
	}
}
