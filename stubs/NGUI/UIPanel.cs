// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using UnityEngine;

/// <summary>Holds the widgets below it: their common alpha and depth, and the region they are clipped to.</summary>
public class UIPanel : UIRect
{
	public delegate void OnClippingMoved (UIPanel panel);

	/// <summary>Called whenever the clipping region moves (a scroll view scrolling).</summary>
	public OnClippingMoved onClipMove;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	/// <summary>The clipping region before the offset: centre x, y and size z, w.</summary>
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>How far the clipping region has moved from the base region (scrolling moves it against the content).</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset != value)
			{
				mClipOffset = value;
				if (onClipMove != null) onClipMove(this);
			}
		}
	}

	/// <summary>The clipping region in the panel's space, with the offset: centre x, y and size z, w.</summary>
	public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }

	public float width { get { return mClipRange.z; } }
	public float height { get { return mClipRange.w; } }

	public Vector3[] localCorners
	{
		get
		{
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - cr.z * 0.5f, y0 = cr.y - cr.w * 0.5f;
			float x1 = x0 + cr.z, y1 = y0 + cr.w;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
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

	/// <summary>Anchoring a panel moves and sizes its clipping region.</summary>
	protected override void OnAnchor ()
	{
		Vector4 cr = finalClipRegion;
		Vector3 pos = transform.localPosition;
		float left = pos.x + cr.x - cr.z * 0.5f, bottom = pos.y + cr.y - cr.w * 0.5f;
		float right = left + cr.z, top = bottom + cr.w;
		left = AnchorSide(leftAnchor, true, left);
		right = AnchorSide(rightAnchor, true, right);
		bottom = AnchorSide(bottomAnchor, false, bottom);
		top = AnchorSide(topAnchor, false, top);
		mClipRange = new Vector4((left + right) * 0.5f - pos.x - mClipOffset.x, (bottom + top) * 0.5f - pos.y - mClipOffset.y, right - left, top - bottom);
	}

	/// <summary>The panel that the object belongs to: the nearest one on it or above it.</summary>
	static public UIPanel Find (Transform trans)
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null) return p;
		}
		return null;
	}
}

/// <summary>The top of the UI: the height in pixels that the screen is laid out for.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
