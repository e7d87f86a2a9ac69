// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using UnityEngine;

/// <summary>Base of widgets and panels: an alpha, and sides that can be anchored to another object's rectangle.</summary>
public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: a point between the target's two sides (relative 0..1) plus pixels.</summary>
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;

		public AnchorPoint () { }
		public AnchorPoint (float relative) { this.relative = relative; }

		public void Set (Transform target, float relative, int absolute)
		{
			this.target = target;
			this.relative = relative;
			this.absolute = absolute;
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	/// <summary>The alpha as drawn: this rect's alpha times that of the rects above it.</summary>
	public virtual float finalAlpha
	{
		get
		{
			UIRect p = parentRect;
			return p != null ? alpha * p.finalAlpha : alpha;
		}
	}

	/// <summary>The corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public abstract Vector3[] worldCorners { get; }

	public bool isAnchored { get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; } }

	protected UIRect parentRect
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
			}
			return null;
		}
	}

	/// <summary>Anchors the four sides to the target's sides.</summary>
	public void SetAnchor (Transform t)
	{
		SetAnchor(t != null ? t.gameObject : null, 0, 0, 0, 0);
	}

	/// <summary>Anchors the four sides to the target's sides, each moved in by the given pixels.</summary>
	public void SetAnchor (GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.Set(t, 0f, left);
		rightAnchor.Set(t, 1f, right);
		bottomAnchor.Set(t, 0f, bottom);
		topAnchor.Set(t, 1f, top);
	}

	/// <summary>Moves and sizes this rect to its anchors now.</summary>
	public void UpdateAnchor ()
	{
		if (isAnchored) OnAnchor();
	}

	/// <summary>Where an anchor side lies, in this rect's parent space (x for left/right, y for bottom/top).</summary>
	protected float AnchorSide (AnchorPoint a, bool horizontal, float current)
	{
		if (a.target == null) return current;
		Vector3[] c = GetSides(a.target);
		Transform parent = transform.parent;
		Vector3 lo = parent != null ? parent.InverseTransformPoint(c[0]) : c[0];
		Vector3 hi = parent != null ? parent.InverseTransformPoint(c[2]) : c[2];
		return horizontal ? Mathf.Lerp(lo.x, hi.x, a.relative) + a.absolute : Mathf.Lerp(lo.y, hi.y, a.relative) + a.absolute;
	}

	/// <summary>The world corners of what an anchor points at: its rect, or a point at its position.</summary>
	static Vector3[] GetSides (Transform target)
	{
		UIRect r = target.GetComponent<UIRect>();
		if (r != null) return r.worldCorners;
		Vector3 p = target.position;
		return new Vector3[] { p, p, p, p };
	}

	protected abstract void OnAnchor ();

	protected virtual void OnEnable () { }
	protected virtual void OnDisable () { }
	protected void Start () { if (isAnchored) OnAnchor(); }

	protected void Update ()
	{
		if (isAnchored) OnAnchor();
		OnUpdate();
	}

	protected virtual void OnUpdate () { }
}
