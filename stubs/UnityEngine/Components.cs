// Stand-ins for the Unity engine's built-in components: Camera (with plain perspective and
// orthographic projections), renderers, line and trail renderers, meshes, colliders, materials,
// audio sources and animations whose named clips play in game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{

		public Material(string name) { this.name = name; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 1f;

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}

		public int pixelWidth { get { return EngineHost.ScreenWidth; } }
		public int pixelHeight { get { return EngineHost.ScreenHeight; } }

		float HalfHeight(float depthAlongView)
		{
			return orthographic ? orthographicSize : depthAlongView * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			float aspect = (float)pixelWidth / pixelHeight;
			if (h == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			float aspect = (float)pixelWidth / pixelHeight;
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[] { null };

		/// <summary>
		/// Gives the shared material itself; Unity's getter gives this renderer its own copy, so
		/// here a change reaches every user of the material.
		/// </summary>
		public Material material { get { return shared[0]; } set { shared[0] = value; } }
		public Material sharedMaterial { get { return shared[0]; } set { shared[0] = value; } }
		/// <summary>
		/// Copies the array only, not its materials, which Unity's materials property does copy per
		/// renderer.
		/// </summary>
		public Material[] materials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); } }
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		internal Vector3[] positions = new Vector3[0];
		internal float startWidth, endWidth;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 1f;
	}

	public class Mesh : Object
	{
		/// <summary>
		/// These arrays are plain fields, so reading one gives the mesh's own array and editing it
		/// changes the mesh; Unity's mesh properties hand out and take copies.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}

		/// <summary>
		/// The submesh argument is ignored: there is one triangle list, where Unity sets that
		/// submesh's list.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh)
		{
			foreach (int i in triangles)
				if (i < 0 || i >= vertices.Length)
					throw new UnityException("Mesh.SetTriangles: index " + i + " out of bounds");
			this.triangles = (int[])triangles.Clone();
		}

		/// <summary>
		/// Does nothing, as this mesh keeps no bounds; Unity recomputes the bounding box from the
		/// vertices.
		/// </summary>
		public void RecalculateBounds() { }

		/// <summary>Each vertex normal is the normalised sum of the normals of the faces that use it.</summary>
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a);
				sums[triangles[i]] += n;
				sums[triangles[i + 1]] += n;
				sums[triangles[i + 2]] += n;
			}
			for (int i = 0; i < sums.Length; i++)
				sums[i] = sums[i].normalized;
			normals = sums;
		}

		/// <summary>
		/// Leaves the mesh as it is; Unity reorders its data for rendering.
		/// </summary>
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Gives the shared mesh itself; Unity's getter first duplicates it for this filter.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>The collider the scenes' triggers use: a sphere scaled with its object.</summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>An upright capsule (along the object's y axis), as the goals' light columns use.</summary>
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool mute;
	}

	/// <summary>A clip's length, and, for a clip that slides its object, the local position at
	/// its start and at its end.</summary>
	public class AnimationClip : Object
	{
		public float length = 1f;
		public Vector3[] localPositions;
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		public float length;
		public string name;
		internal bool playing;
		internal Vector3[] localPositions;
	}

	/// <summary>Named clips that run in game time from their time, forwards or backwards by
	/// speed, and stop at either end.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly Queue<string> queued = new Queue<string>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				return states.TryGetValue(name, out s) ? s : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length, localPositions = clip.localPositions };
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.playing)
						return true;
				return false;
			}
		}

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
				return false;
			foreach (AnimationState other in states.Values)
				other.playing = false;
			s.playing = true;
			EngineHost.Animating(this);
			return true;
		}

		public void PlayQueued(string name)
		{
			if (isPlaying)
				queued.Enqueue(name);
			else
				Play(name);
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
			{
				s.playing = false;
				s.time = 0f;
			}
			queued.Clear();
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.playing = false;
				s.time = 0f;
			}
		}

		internal void Tick(float dt)
		{
			if (!enabled)
				return;
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing)
					continue;
				s.time += s.speed * dt;
				if (s.speed >= 0f && s.time >= s.length)
				{
					s.time = s.length;
					s.playing = false;
				}
				else if (s.speed < 0f && s.time <= 0f)
				{
					s.time = 0f;
					s.playing = false;
				}
				if (s.localPositions != null)
					transform.localPosition = Vector3.Lerp(s.localPositions[0], s.localPositions[1], s.length > 0f ? s.time / s.length : 1f);
			}
			if (!isPlaying && queued.Count > 0)
				Play(queued.Dequeue());
		}

		internal override void CopyTo(Component copy, Dictionary<Object, Object> map)
		{
			Animation a = (Animation)copy;
			a.enabled = enabled;
			foreach (KeyValuePair<string, AnimationState> p in states)
				a.states[p.Key] = new AnimationState { name = p.Key, length = p.Value.length, speed = p.Value.speed, time = p.Value.time, localPositions = p.Value.localPositions };
		}
	}
}
