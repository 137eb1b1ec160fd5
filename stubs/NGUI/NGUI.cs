// Plain stand-in for the NGUI widget library (global namespace, as NGUI has it): widgets keep
// their state and draw nothing; UIEventListener reacts to the touches the engine stand-in sends;
// tweens sample while enabled, in real (unscaled) time: once, then they disable themselves, or
// repeated in a loop or back and forth.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;

	/// <summary>Sizes the sprite to its art; there is no art here.</summary>
	public void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
}

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Camera uiCamera;
	public GameObject container;
	public Side side = Side.Center;
	public Vector2 relativeOffset;
}

public class UIStretch : MonoBehaviour
{
	public Camera uiCamera;
	public Vector2 relativeSize = new Vector2(1, 1);
}

public class UIEventListener : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnPress(bool isPressed)
	{
		if(onPress != null)
		{
			onPress(gameObject, isPressed);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if(onDrag != null)
		{
			onDrag(gameObject, delta);
		}
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if(listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1f;
	float factor;

	public void ResetToBeginning()
	{
		factor = 0;
		Sample(0);
	}

	void Update()
	{
		factor += duration > 0 ? Engine.unscaledDeltaTime / duration : 1;
		if(style == Style.Once && factor >= 1)
		{
			Sample(1);
			enabled = false;
		}
		else
		{
			// PingPong runs every second round backwards.
			float round = factor % 1;
			Sample(style == Style.PingPong && (int)factor % 2 == 1 ? 1 - round : round);
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1;
	public float to = 1;

	protected override void Sample(float factor)
	{
		GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float factor)
	{
		GetComponent<UIWidget>().color = new Color(Mathf.Lerp(from.r, to.r, factor), Mathf.Lerp(from.g, to.g, factor), Mathf.Lerp(from.b, to.b, factor), Mathf.Lerp(from.a, to.a, factor));
	}
}

public class TweenAnchor : UITweener
{
	public Vector2 from;
	public Vector2 to;

	protected override void Sample(float factor)
	{
		GetComponent<UIAnchor>().relativeOffset = new Vector2(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor));
	}
}

public class TweenStretchRelative : UITweener
{
	public Vector2 from = new Vector2(1, 1);
	public Vector2 to = new Vector2(1, 1);

	protected override void Sample(float factor)
	{
		GetComponent<UIStretch>().relativeSize = new Vector2(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor));
	}
}

public class TweenProgress : UITweener
{
	public float from;
	public float to = 1;

	protected override void Sample(float factor)
	{
		GetComponent<UISprite>().fillAmount = Mathf.Lerp(from, to, factor);
	}
}
