// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using UnityEngine;

/// <summary>Scrolls the widgets below it inside the clipping region of its panel: moving the content moves
/// the panel's object and shifts the clipping region back by as much, so the region stays where it is on screen.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;

	/// <summary>Where the content is put by ResetPosition, in the clipping region.</summary>
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	/// <summary>No dragging when the content fits in the region.</summary>
	public bool disableDragIfFits = false;

	/// <summary>False stops the view from scrolling.</summary>
	public bool enableScroll = true;

	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	UIPanel mPanel;
	bool mPressed = false;
	bool mDragging = false;
	bool mOverrideBounds = false;
	Bounds mBounds;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool isDragging { get { return mPressed && mDragging; } }

	/// <summary>The content's bounds in the view's space: the widgets below it, or the bounds given to OverrideBounds.</summary>
	public Bounds bounds
	{
		get
		{
			if (mOverrideBounds) return mBounds;
			bool any = false;
			Bounds b = new Bounds(Vector3.zero, Vector3.zero);
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				if (w.ignoreScrollBounds || !w.enabled) continue;
				foreach (Vector3 corner in w.worldCorners)
				{
					Vector3 v = transform.InverseTransformPoint(corner);
					if (!any) { b = new Bounds(v, Vector3.zero); any = true; }
					else b.Encapsulate(v);
				}
			}
			return b;
		}
	}

	/// <summary>While on, the view measures its content by the bounds given, not by its widgets.</summary>
	public void OverrideBounds (bool enable, Bounds b)
	{
		mOverrideBounds = enable;
		mBounds = b;
	}

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	public bool shouldMoveHorizontally { get { return canMoveHorizontally && bounds.size.x > panel.width; } }
	public bool shouldMoveVertically { get { return canMoveVertically && bounds.size.y > panel.height; } }

	bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			return shouldMoveHorizontally || shouldMoveVertically;
		}
	}

	/// <summary>Moves the content by the offset, in the view's space.</summary>
	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
		UpdateScrollbars();
	}

	/// <summary>Puts the content at its pivot in the clipping region (top-left content at the region's top-left ...).</summary>
	public void ResetPosition ()
	{
		Bounds b = bounds;
		Vector4 cr = panel.finalClipRegion;
		Vector2 po = UIWidget.GetPivotOffset(contentPivot);
		float cx = cr.x - cr.z * 0.5f + po.x * cr.z, cy = cr.y - cr.w * 0.5f + po.y * cr.w;
		float bx = b.min.x + po.x * b.size.x, by = b.min.y + po.y * b.size.y;
		Vector3 move = Vector3.zero;
		if (canMoveHorizontally) move.x = cx - bx;
		if (canMoveVertically) move.y = cy - by;
		if (move != Vector3.zero) MoveRelative(move);
		else UpdateScrollbars();
	}

	/// <summary>Brings content that has left the region back inside it, at once.</summary>
	public void UpdatePosition ()
	{
		Bounds b = bounds;
		Vector4 cr = panel.finalClipRegion;
		Vector3 move = Vector3.zero;
		if (canMoveHorizontally) move.x = Constrain(b.min.x, b.max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f, true);
		if (canMoveVertically) move.y = Constrain(b.min.y, b.max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f, false);
		if (move != Vector3.zero) MoveRelative(move);
	}

	/// <summary>The move that brings content [min, max] into the region [lo, hi]; content smaller than the region is kept at its start (left or top).</summary>
	static float Constrain (float min, float max, float lo, float hi, bool horizontal)
	{
		if (max - min <= hi - lo) return horizontal ? lo - min : hi - max;
		if (min > lo) return lo - min;
		if (max < hi) return hi - max;
		return 0f;
	}

	/// <summary>Stops scrolling that is going on: the press, the drag and any spring.</summary>
	public void ResetScroll ()
	{
		mPressed = false;
		mDragging = false;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>A press on the content (pressed) or its release.</summary>
	public void Press (bool pressed)
	{
		if (!enableScroll || !enabled || !shouldMove) { mPressed = mDragging = false; return; }
		mPressed = pressed;
		if (!pressed) { mDragging = false; UpdatePosition(); }
	}

	/// <summary>A drag of the pressed content by delta, in the view's space.</summary>
	public void Drag (Vector2 delta)
	{
		if (!mPressed || !enableScroll || !enabled) return;
		mDragging = true;
		Vector3 move = Vector3.zero;
		if (canMoveHorizontally) move.x = delta.x;
		if (canMoveVertically) move.y = delta.y;
		MoveRelative(move);
	}

	/// <summary>Shows the scrolled part on the scroll bars: 0 at the start (left or top), 1 at the end.</summary>
	public void UpdateScrollbars ()
	{
		Bounds b = bounds;
		Vector4 cr = panel.finalClipRegion;
		if (horizontalScrollBar != null)
		{
			float extra = b.size.x - cr.z;
			horizontalScrollBar.value = extra > 0f ? Mathf.Clamp01((cr.x - cr.z * 0.5f - b.min.x) / extra) : 0f;
		}
		if (verticalScrollBar != null)
		{
			float extra = b.size.y - cr.w;
			verticalScrollBar.value = extra > 0f ? Mathf.Clamp01((b.max.y - (cr.y + cr.w * 0.5f)) / extra) : 0f;
		}
	}
}

/// <summary>Moves a scroll view's content towards a target position over frames, slowing as it nears it.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	public delegate void OnFinished ();
	public OnFinished onFinished;

	UIScrollView mScrollView;

	void Update ()
	{
		if (mScrollView == null) mScrollView = GetComponent<UIScrollView>();
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		if (mScrollView != null) mScrollView.MoveRelative(after - before);
		else transform.localPosition = after;
		if (!enabled && onFinished != null) onFinished();
	}

	/// <summary>Springs the object (a scroll view's) to the local position.</summary>
	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>Hands the presses an item of a scroll view gets on to the view, so the item can drag the view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start ()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	void OnPress (bool pressed)
	{
		if (scrollView != null && enabled) scrollView.Press(pressed);
	}
}
