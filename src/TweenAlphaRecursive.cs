/*
 * A UITweener that lerps the alpha of every UIRect on this object and its children between from
 * and to. Begin configures and starts it and refreshes the child cache.
 */
using UnityEngine;

/// <summary>Tween the object's alpha.</summary>

[AddComponentMenu("NGUI/Support/Tween Alpha Recursive")]
public class TweenAlphaRecursive : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	UIRect[] mRects;

	/// <summary>Cached UIRect children.</summary>
	public UIRect[] cachedRects
	{
		get
		{
			// Cached on first use, so children added later are missed unless Begin refills the
			// cache.
			if (mRects == null)
			{
				mRects = GetComponentsInChildren<UIRect>();
			}
			return mRects;
		}
	}

	/// <summary>Tween's current value.</summary>
	[System.Obsolete("Use 'value' instead")]
	public float alpha { get { return this.value; } set { this.value = value; } }

	/// <summary>Tween's current value.</summary>
	public float value
	{
		get
		{
			// Reading uses only the first rect's alpha, or 1 when there are none.
			return cachedRects.Length > 0 ? cachedRects[0].alpha : 1f;
		}
		set
		{
			foreach (UIRect anchor in cachedRects)
				anchor.alpha = value;
		}
	}

	/// <summary>Tween the value.</summary>
	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	/// <summary>Start the tweening operation.</summary>
	static public TweenAlphaRecursive Begin (GameObject go, float duration, float alphaFrom, float alphaTo)
	{
		TweenAlphaRecursive comp = UITweener.Begin<TweenAlphaRecursive>(go, duration);
		comp.from = alphaFrom;
		comp.to = alphaTo;
		comp.mRects = comp.GetComponentsInChildren<UIRect> ();

		// A zero or negative duration jumps straight to the end value and disables the tweener.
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
