// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using UnityEngine;

/// <summary>Tweens the object's position, local unless worldSpace.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	/// <summary>Moves the object from where it is to pos over the duration.</summary>
	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue () { from = value; }
	public override void SetEndToCurrentValue () { to = value; }
}

/// <summary>Tweens the alpha of the widget or panel on the object.</summary>
public class TweenAlpha : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	UIRect mRect;

	public float value
	{
		get { UIRect r = cachedRect; return r != null ? r.alpha : 1f; }
		set { UIRect r = cachedRect; if (r != null) r.alpha = value; }
	}

	UIRect cachedRect
	{
		get
		{
			if (mRect == null) mRect = GetComponent<UIRect>() ?? GetComponentInChildren<UIRect>();
			return mRect;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	/// <summary>Fades from the alpha it has to the given one over the duration.</summary>
	static public TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue () { from = value; }
	public override void SetEndToCurrentValue () { to = value; }
}

/// <summary>Tweens the colour of the widget on the object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	public Color value
	{
		get { UIWidget w = cachedWidget; return w != null ? w.color : Color.white; }
		set { UIWidget w = cachedWidget; if (w != null) w.color = value; }
	}

	UIWidget cachedWidget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

	protected override void OnUpdate (float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	static public TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue () { from = value; }
	public override void SetEndToCurrentValue () { to = value; }
}

/// <summary>Tweens the object's local rotation, between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		value = Quaternion.Euler(new Vector3(
			Mathf.Lerp(from.x, to.x, factor),
			Mathf.Lerp(from.y, to.y, factor),
			Mathf.Lerp(from.z, to.z, factor)));
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		// The short way round: each angle goes to the nearest equal of its target.
		comp.to.x = Nearest(comp.from.x, comp.to.x);
		comp.to.y = Nearest(comp.from.y, comp.to.y);
		comp.to.z = Nearest(comp.from.z, comp.to.z);
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	static float Nearest (float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		else if (d < -180f) d += 360f;
		return from + d;
	}

	public override void SetStartToCurrentValue () { from = value.eulerAngles; }
	public override void SetEndToCurrentValue () { to = value.eulerAngles; }
}

/// <summary>Tweens the value of the scroll bar on the object.</summary>
public class TweenScrollBar : UITweener
{
	public float from = 0f;
	public float to = 1f;

	UIScrollBar mBar;

	public float value
	{
		get { UIScrollBar b = cachedBar; return b != null ? b.value : 0f; }
		set { UIScrollBar b = cachedBar; if (b != null) b.value = value; }
	}

	UIScrollBar cachedBar { get { if (mBar == null) mBar = GetComponent<UIScrollBar>(); return mBar; } }

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	static public TweenScrollBar Begin (GameObject go, float duration, float from, float to)
	{
		TweenScrollBar comp = UITweener.Begin<TweenScrollBar>(go, duration);
		comp.from = from;
		comp.to = to;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue () { from = value; }
	public override void SetEndToCurrentValue () { to = value; }
}
