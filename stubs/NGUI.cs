// Stand-in for the NGUI widgets the screens use: labels, sprites, sliders and a position tween.
// Nothing is drawn; the host prints what is shown.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UISlicedSprite : UISprite
{
}

/// <summary>A slider from 0 to 1; a new value is sent as functionName to eventReceiver, as NGUI's slider does.</summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>Slides its object from from to to over duration seconds.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f;
	float factor;
	bool forward;

	public void Reset()
	{
		factor = 0f;
		transform.localPosition = from;
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	void Update()
	{
		factor = Mathf.Clamp01(factor + (forward ? 1 : -1) * Time.deltaTime / duration);
		transform.localPosition = from + (to - from) * factor;
	}
}
