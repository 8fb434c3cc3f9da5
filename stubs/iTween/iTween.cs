// Stand-in for the iTween tweening kit: each tween is a component on its object that runs over
// frames in game time (move along a path or to a point, rotate, scale, punch), eases, loops or
// ping-pongs, turns to a look target, and at its end calls oncomplete on oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutCubic, easeInOutSine, easeOutElastic, easeInOutElastic }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Rotate, Scale, Punch }

	Kind kind;
	string tweenName;
	Vector3 from, to;
	Vector3[] path;
	bool local;
	float duration = 1f, delay, elapsed;
	/// <summary>
	/// The default ease here is easeInOutCubic, while iTween's default is easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.easeInOutCubic;
	LoopType loop = LoopType.none;
	bool backwards;
	object lookTarget;
	string onComplete;
	GameObject onCompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch, true); }

	/// <summary>Stops every tween in the scene.</summary>
	public static void Stop()
	{
		foreach (GameObject go in EngineHost.SceneObjects())
			Stop(go);
	}

	/// <summary>Stops the tweens on one object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponentsInChildren<iTween>(true))
			if (t.gameObject == target)
				Destroy(t);
	}

	public static void StopByName(string name)
	{
		foreach (GameObject go in EngineHost.SceneObjects())
			foreach (iTween t in go.GetComponentsInChildren<iTween>(true))
				if (t.gameObject == go && t.tweenName == name)
					Destroy(t);
	}

	static object Arg(Hashtable args, string key)
	{
		foreach (DictionaryEntry e in args)
			if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase))
				return e.Value;
		return null;
	}

	static float Number(object v, float fallback) { return v == null ? fallback : Convert.ToSingle(v); }

	/// <summary>
	/// Only the keys read below are honoured. Others, such as amount, speed and oncompleteparams,
	/// are ignored, unlike iTween, which takes a Vector3 amount for the By and punch tweens, a
	/// speed in place of time, and passes oncompleteparams to the completion message.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, Kind kind, bool relative)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.tweenName = Arg(args, "name") as string;
		t.local = Arg(args, "islocal") is bool && (bool)Arg(args, "islocal");
		t.duration = Number(Arg(args, "time"), 1f);
		t.delay = Number(Arg(args, "delay"), 0f);
		object ease = Arg(args, "easetype");
		if (ease is EaseType)
			t.ease = (EaseType)ease;
		else if (ease is string && !Enum.TryParse((string)ease, true, out t.ease))
			t.ease = EaseType.linear;
		object loop = Arg(args, "looptype");
		if (loop is LoopType)
			t.loop = (LoopType)loop;
		else if (loop is string)
			Enum.TryParse((string)loop, true, out t.loop);
		t.lookTarget = Arg(args, "looktarget");
		t.onComplete = Arg(args, "oncomplete") as string;
		t.onCompleteTarget = Arg(args, "oncompletetarget") as GameObject ?? target;

		t.from = t.Current();
		Vector3 goal = t.from;
		string[] axes = { "x", "y", "z" };
		object value = Arg(args, kind == Kind.Move ? "position" : kind == Kind.Rotate ? "rotation" : "scale");
		if (value is Vector3)
			goal = (Vector3)value;
		else if (value is Transform)
			goal = kind == Kind.Move ? ((Transform)value).position : kind == Kind.Rotate ? ((Transform)value).eulerAngles : ((Transform)value).localScale;
		Vector3 amounts = Vector3.zero;
		for (int i = 0; i < 3; i++)
		{
			object a = Arg(args, axes[i]);
			if (a != null)
			{
				amounts[i] = Number(a, 0f);
				goal[i] = Number(a, 0f);
			}
		}
		if (kind == Kind.Rotate && relative)
			goal = t.from + amounts * 360f;
		else if (relative)
			goal = t.from + amounts;
		t.to = goal;
		Vector3[] p = Arg(args, "path") as Vector3[];
		if (p != null && p.Length > 0)
		{
			t.path = p;
			t.to = p[p.Length - 1];
		}
	}

	Vector3 Current()
	{
		switch (kind)
		{
			case Kind.Move: return local ? transform.localPosition : transform.position;
			case Kind.Rotate: return local ? transform.localEulerAngles : transform.eulerAngles;
			default: return transform.localScale;
		}
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(Ease(backwards ? 1f - t : t));
		if (t < 1f)
			return;
		if (loop == LoopType.none)
		{
			if (kind == Kind.Punch)
				transform.localScale = from;
			Destroy(this);
			if (onComplete != null && onCompleteTarget != null)
				onCompleteTarget.SendMessage(onComplete);
			return;
		}
		elapsed = 0f;
		if (loop == LoopType.pingPong)
			backwards = !backwards;
	}

	void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Move:
				Vector3 p = path != null ? OnPath(e) : from + (to - from) * e;
				if (local)
					transform.localPosition = p;
				else
					transform.position = p;
				Transform lookAt = lookTarget as Transform;
				if (lookAt != null)
					transform.LookAt(lookAt);
				else if (lookTarget is Vector3)
					transform.LookAt((Vector3)lookTarget);
				break;
			case Kind.Rotate:
				Vector3 r = from + (to - from) * e;
				if (local)
					transform.localEulerAngles = r;
				else
					transform.eulerAngles = r;
				break;
			case Kind.Scale:
				transform.localScale = from + (to - from) * e;
				break;
			case Kind.Punch:
				float shake = (float)Math.Sin(e * Mathf.PI * 6f) * (1f - e);
				transform.localScale = from + (to - from) * shake;
				break;
		}
	}

	/// <summary>The point at fraction e of the path's length.</summary>
	Vector3 OnPath(float e)
	{
		if (path.Length == 1)
			return path[0];
		float total = 0f;
		for (int i = 1; i < path.Length; i++)
			total += Vector3.Distance(path[i - 1], path[i]);
		float along = e * total;
		for (int i = 1; i < path.Length; i++)
		{
			float d = Vector3.Distance(path[i - 1], path[i]);
			if (along <= d && d > 0f)
				return Vector3.Lerp(path[i - 1], path[i], along / d);
			along -= d;
		}
		return path[path.Length - 1];
	}

	float Ease(float t)
	{
		const float tau = 2f * Mathf.PI;
		switch (ease)
		{
			case EaseType.easeInOutCubic:
				return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
			case EaseType.easeInOutSine:
				return -((float)Math.Cos(Mathf.PI * t) - 1f) / 2f;
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f) return t;
				return Mathf.Pow(2f, -10f * t) * (float)Math.Sin((t * 10f - 0.75f) * tau / 3f) + 1f;
			case EaseType.easeInOutElastic:
				if (t <= 0f || t >= 1f) return t;
				float s = (float)Math.Sin((20f * t - 11.125f) * tau / 4.5f);
				return t < 0.5f ? -(Mathf.Pow(2f, 20f * t - 10f) * s) / 2f : Mathf.Pow(2f, -20f * t + 10f) * s / 2f + 1f;
			default:
				return t;
		}
	}
}
