// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using UnityEngine;

/// <summary>A rectangle of the UI with a colour, size, pivot and depth; labels, sprites and textures build on it.</summary>
public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	/// <summary>Set when something changed that the widget's geometry depends on.</summary>
	protected bool mChanged = true;

	/// <summary>Set on widgets a scroll view leaves out when it measures its content.</summary>
	public bool ignoreScrollBounds = false;

	UIPanel mPanel;

	/// <summary>The draw call the widget is drawn in; nothing is drawn here, so there is none.</summary>
	public UIDrawCall drawCall;

	[SerializeField] protected Material mMat;

	/// <summary>The material the widget is drawn with.</summary>
	public virtual Material material
	{
		get { return mMat; }
		set { if (mMat != value) { RemoveFromPanel(); mMat = value; mChanged = true; } }
	}

	/// <summary>The texture the widget is drawn with: its material's.</summary>
	public virtual Texture mainTexture
	{
		get { Material mat = material; return mat != null ? mat.mainTexture : null; }
		set { throw new System.NotImplementedException(GetType() + " has no mainTexture setter"); }
	}

	/// <summary>The shader the widget is drawn with: its material's.</summary>
	public virtual Shader shader
	{
		get { Material mat = material; return mat != null ? mat.shader : null; }
		set { throw new System.NotImplementedException(GetType() + " has no shader setter"); }
	}

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; mChanged = true; } }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { if (mColor.a != value) { mColor.a = value; mChanged = true; } }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { if (mPivot != value) { mPivot = value; mChanged = true; } }
	}

	/// <summary>Where the pivot lies in the rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.</summary>
	public Vector2 pivotOffset { get { return GetPivotOffset(mPivot); } }

	public virtual int width
	{
		get { return mWidth; }
		set { if (value < 0) value = 0; if (mWidth != value) { mWidth = value; mChanged = true; } }
	}

	public virtual int height
	{
		get { return mHeight; }
		set { if (value < 0) value = 0; if (mHeight != value) { mHeight = value; mChanged = true; } }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; mChanged = true; } }
	}

	/// <summary>The panel the widget belongs to: the nearest one above it.</summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = UIPanel.Find(transform);
			return mPanel;
		}
	}

	/// <summary>The corners in the widget's own space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			int w = width, h = height;
			float x0 = -po.x * w, y0 = -po.y * h;
			float x1 = x0 + w, y1 = y0 + h;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	/// <summary>The drawn rectangle in the widget's own space: left, bottom, right, top.</summary>
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector3[] c = localCorners;
			return new Vector4(c[0].x, c[0].y, c[2].x, c[2].y);
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; ++i) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}

	public void SetDimensions (int w, int h)
	{
		width = w;
		height = h;
	}

	public void MarkAsChanged () { mChanged = true; }

	/// <summary>Forgets the panel, so that the widget looks its panel up again.</summary>
	public void RemoveFromPanel () { mPanel = null; }

	/// <summary>Fills the geometry of the widget; a plain widget has none.</summary>
	public virtual void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

	protected override void OnDisable () { RemoveFromPanel(); }

	/// <summary>Places the sides on the anchors: position and size follow, the pivot stays where it is in the rectangle.</summary>
	protected override void OnAnchor ()
	{
		Vector3 pos = transform.localPosition;
		Vector2 po = pivotOffset;
		float left = pos.x - po.x * mWidth, bottom = pos.y - po.y * mHeight;
		float right = left + mWidth, top = bottom + mHeight;
		left = AnchorSide(leftAnchor, true, left);
		right = AnchorSide(rightAnchor, true, right);
		bottom = AnchorSide(bottomAnchor, false, bottom);
		top = AnchorSide(topAnchor, false, top);
		width = Mathf.RoundToInt(right - left);
		height = Mathf.RoundToInt(top - bottom);
		transform.localPosition = new Vector3(left + po.x * mWidth, bottom + po.y * mHeight, pos.z);
	}

	static public Vector2 GetPivotOffset (Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == Pivot.Top || pv == Pivot.Center || pv == Pivot.Bottom) v.x = 0.5f;
		else if (pv == Pivot.TopRight || pv == Pivot.Right || pv == Pivot.BottomRight) v.x = 1f;
		if (pv == Pivot.Left || pv == Pivot.Center || pv == Pivot.Right) v.y = 0.5f;
		else if (pv == Pivot.TopLeft || pv == Pivot.Top || pv == Pivot.TopRight) v.y = 1f;
		return v;
	}
}

/// <summary>The batch that widgets of one panel and material are drawn in.</summary>
public class UIDrawCall : MonoBehaviour
{
	public int renderQueue = 3000;
}

/// <summary>Base of the game's own interactive widgets; it only marks them as such.</summary>
public class UIWidgetContainer : MonoBehaviour { }
