// Stand-in for NGUI's small tweens: TweenColor fades a widget's colour and SpringPosition eases an
// object to a local position, both in game time.
using UnityEngine;

public class TweenColor : MonoBehaviour
{
	Color from, to;
	float duration, elapsed;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>();
		if (tween == null)
			tween = go.AddComponent<TweenColor>();
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.color : color;
		tween.to = color;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		if (duration <= 0f)
			tween.Apply(1f);
		return tween;
	}

	void Update()
	{
		// Unlike NGUI's UITweener, which ignores the time scale by default, this stub's fade slows
		// or halts with Time.timeScale.
		elapsed += Time.deltaTime;
		Apply(duration <= 0f ? 1f : elapsed / duration);
	}

	void Apply(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = Color.Lerp(from, to, t);
		if (t >= 1f)
			enabled = false;
	}
}

public class SpringPosition : MonoBehaviour
{
	Vector3 target;
	float strength;

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition spring = go.GetComponent<SpringPosition>();
		if (spring == null)
			spring = go.AddComponent<SpringPosition>();
		spring.target = pos;
		spring.strength = strength;
		spring.enabled = true;
		return spring;
	}

	void Update()
	{
		Vector3 p = transform.localPosition;
		p = Vector3.Lerp(p, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if (Vector3.Distance(p, target) < 0.001f)
		{
			p = target;
			enabled = false;
		}
		transform.localPosition = p;
	}
}
