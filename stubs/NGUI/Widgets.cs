// Stand-in for the NGUI widget kit: widgets keep their colour and text, buttons gate input and
// recolour their widget, sliders move their thumb, sliders and checkboxes send their change
// messages, and UICamera is the component whose enabled flag decides whether its UI takes input.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget { }

public class UISlicedSprite : UISprite { }

/// <summary>Input reaches the UI under an enabled UICamera (on an enabled Camera) only.</summary>
public class UICamera : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f);
	bool takesInput = true;

	/// <summary>A disabled button takes no clicks or presses and shows its disabled colour.</summary>
	public bool isEnabled
	{
		get { return takesInput; }
		set
		{
			takesInput = value;
			UpdateColor(value, false);
		}
	}

	/// <summary>Colours the button's widget with the default or the disabled colour, at once or
	/// over a short fade.</summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget widget = GetComponentInChildren<UIWidget>();
		if (widget == null)
			return;
		Color target = shouldBeEnabled ? defaultColor : disabledColor;
		if (immediate)
			widget.color = target;
		else
			TweenColor.Begin(widget.gameObject, 0.15f, target);
	}
}

public class UISlider : MonoBehaviour
{
	public Transform thumb;
	public Vector2 fullSize;
	float value;

	/// <summary>0 to 1; a change moves the thumb along x to value times fullSize.x and sends
	/// OnSliderChange to this object.</summary>
	public float sliderValue
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == this.value)
				return;
			this.value = v;
			if (thumb != null)
				thumb.localPosition = new Vector3(v * fullSize.x, thumb.localPosition.y, thumb.localPosition.z);
			SendMessage("OnSliderChange", v);
		}
	}
}

public class UICheckbox : MonoBehaviour
{
	bool state = true;

	/// <summary>A change sends OnActivate to this object.</summary>
	public bool isChecked
	{
		get { return state; }
		set
		{
			if (state == value)
				return;
			state = value;
			SendMessage("OnActivate", value);
		}
	}
}

public static class NGUITools
{
	/// <summary>A copy of the prefab as a child of parent, placed at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}
