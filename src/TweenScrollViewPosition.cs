/*
 * A UITweener that moves the UIScrollView on this object between from and to. It reads the
 * transform's local or world position, but writes by passing the offset from the scroll view's
 * local position to MoveRelative, so the view moves through its own API. Begin starts from the
 * current position.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Support/Tween Scroll View Position")]
public class TweenScrollViewPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	[HideInInspector]
	public bool worldSpace = false;

	UIScrollView mScrollView;

    public UIScrollView cachedScrollView
    {
        get
        {
            if (mScrollView == null)
            {
                mScrollView = GetComponent<UIScrollView>();
            }
            return mScrollView;
        }
    }

	/// <summary>Tween's current value.</summary>
	[System.Obsolete("Use 'value' instead")]
	public Vector3 position { get { return this.value; } set { this.value = value; } }

	/// <summary>Tween's current value.</summary>
	public Vector3 value
	{
		get
		{
			return worldSpace ? transform.position : transform.localPosition;
		}
		set
        {
            // For example, moving from local (0,0,0) to a value of (0,50,0) calls MoveRelative
            // with (0,50,0).
            var diff = value - cachedScrollView.transform.localPosition;
            cachedScrollView.MoveRelative(diff);
		}
	}
	
	void Awake() { }
	
	/// <summary>Tween the value.</summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		// This is a linear blend: from (0,0,0) to (0,100,0) at factor 0.5 gives (0,50,0).
		value = from * (1f - factor) + to * factor;
	}
	
	/// <summary>Start the tweening operation.</summary>
	static public TweenScrollViewPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenScrollViewPosition comp = UITweener.Begin<TweenScrollViewPosition>(go, duration);
		// Starting from the view's current position avoids a jump on the first frame.
		comp.from = comp.value;
		comp.to = pos;
		
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
	
	[ContextMenu("Set 'From' to current value")]
	public override void SetStartToCurrentValue () { from = value; }
	
	[ContextMenu("Set 'To' to current value")]
	public override void SetEndToCurrentValue () { to = value; }
	
	/// <summary>
	/// Context-menu commands that snap the view to from or to.
	/// </summary>
	[ContextMenu("Assume value of 'From'")]
	void SetCurrentValueToStart () { value = from; }
	
	[ContextMenu("Assume value of 'To'")]
	void SetCurrentValueToEnd () { value = to; }
}
