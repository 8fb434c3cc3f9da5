// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the engine's messages found by name, coroutines, SendMessage, cloning and
// the engine's "destroyed equals null" rule. EngineHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Takes effect at the end of the frame, as in the engine.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				EngineHost.ScheduleDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
				EngineHost.DestroyNow(obj);
		}

		/// <summary>
		/// Only a GameObject can be cloned here. Any other Object fails the cast and throws, unlike
		/// Unity, where instantiating a component copies its whole object and returns the copy's
		/// matching component.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Clone(null); }

		/// <summary>
		/// A component passed here is ignored in this stub, whereas Unity keeps the component's
		/// whole object across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go != null)
				go.keptOnLoad = true;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, unlike Unity, which adds the type in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Camera camera { get { return owner.camera; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return owner.animation; } }
		public Collider collider { get { return owner.collider; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		/// <summary>Copies this component's serialized state onto a clone; references inside the
		/// cloned hierarchy are pointed at their copies.</summary>
		internal virtual void CopyTo(Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Component).Assembly && t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null)
						continue;
					f.SetValue(copy, Remap(f.GetValue(this), map));
				}
			}
		}

		/// <summary>
		/// An object of a plain serializable class is returned as is, so the clone shares it with
		/// the original, whereas Unity's serializer gives the clone its own copy.
		/// </summary>
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object mapped;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped))
				return mapped;
			Array array = v as Array;
			if (array != null)
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return v;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && owner.activeInHierarchy)
					EngineHost.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour host;
		internal object waitingOn;
		internal double resumeAt;
		internal int yieldFrame;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keptOnLoad;
		internal bool isAsset;
		Transform transformComponent;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = EngineHost.CreatingAsset;
			transformComponent = (Transform)AddComponent(typeof(Transform));
			EngineHost.Register(this);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag)
					return false;
				Transform p = transformComponent.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>On a destroyed object it throws, as the engine does.</summary>
		public void SetActive(bool value)
		{
			if (destroyed)
				throw new UnityException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (activeSelfFlag == value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelfFlag = value;
			if (wasActive != activeInHierarchy)
				EngineHost.ActivationChanged(this, !wasActive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null)
					AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (type == typeof(Transform))
				return c;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				SerializedDefaults(mb);
				EngineHost.Added(mb);
			}
			return c;
		}

		/// <summary>As the engine's serializer does, a script's serialized strings, arrays and
		/// lists start empty, never null.</summary>
		static void SerializedDefaults(MonoBehaviour mb)
		{
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(mb) != null)
						continue;
					if (f.FieldType == typeof(string))
						f.SetValue(mb, string.Empty);
					else if (f.FieldType.IsArray)
						f.SetValue(mb, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(mb, Activator.CreateInstance(f.FieldType));
				}
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type)
					return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (T c in GetComponentsInChildren<T>(false))
				return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
				if (!c.destroyed && c is T)
					found.Add((T)c);
			foreach (Transform child in transformComponent)
				child.gameObject.Collect(found, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the method of that name on every script of this object, as the engine's
		/// SendMessage does; an inactive object gets no message.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed)
					EngineHost.Call(mb, methodName, value);
			}
		}

		/// <summary>
		/// The whole name is compared, so a path split by '/' finds nothing, unlike Unity, which
		/// walks the hierarchy along such a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>Deep copy of this object and its children, each script's serialized fields
		/// copied and pointed at the copies where they referred inside the hierarchy.</summary>
		internal GameObject Clone(Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasAsset = EngineHost.CreatingAsset;
			EngineHost.CreatingAsset = false;
			GameObject copy = CloneTree(map, parent, name + "(Clone)");
			EngineHost.CreatingAsset = wasAsset;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component c = pair.Key as Component;
				if (c != null)
					c.CopyTo((Component)pair.Value, map);
			}
			EngineHost.Awaken(copy);
			return copy;
		}

		GameObject CloneTree(Dictionary<Object, Object> map, Transform parent, string cloneName)
		{
			GameObject copy = new GameObject(cloneName);
			copy.tag = tag;
			copy.layer = layer;
			copy.activeSelfFlag = activeSelfFlag;
			map[this] = copy;
			map[transformComponent] = copy.transformComponent;
			copy.transformComponent.SetParentLocal(parent);
			copy.transformComponent.localPosition = transformComponent.localPosition;
			copy.transformComponent.localRotation = transformComponent.localRotation;
			copy.transformComponent.localScale = transformComponent.localScale;
			EngineHost.Deferring++;
			List<Component> used = new List<Component>();
			foreach (Component c in components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component cc = copy.GetComponent(c.GetType());
					if (cc == null || used.Contains(cc) || cc.GetType() != c.GetType())
						cc = copy.AddComponent(c.GetType());
					used.Add(cc);
					map[c] = cc;
				}
			EngineHost.Deferring--;
			foreach (Transform child in transformComponent)
				child.gameObject.CloneTree(map, copy.transformComponent, child.gameObject.name);
			return copy;
		}
	}
}
