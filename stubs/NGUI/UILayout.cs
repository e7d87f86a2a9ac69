// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its children out in cells, row by row or column by column.</summary>
public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells on a line before the next line starts; 0 puts them all on one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	/// <summary>Lays the children out now: left to right, then downwards (or down, then to the right).</summary>
	public void Reposition ()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}

	void Start () { Reposition(); }
}

/// <summary>Makes a few items of a scroll view stand for a long list: an item that scrolls out on one side is
/// moved to the other side and UpdateItem gives it the entry it now stands for.</summary>
public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;

	UIPanel mPanel;
	UIScrollView mScroll;
	bool mHorizontal = false;
	readonly List<Transform> mChildren = new List<Transform>();

	protected virtual void Start ()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mPanel != null) mPanel.onClipMove += OnMove;
	}

	protected virtual void OnMove (UIPanel panel) { WrapContent(); }

	/// <summary>Collects the items in order and lines them up itemSize apart.</summary>
	public void SortBasedOnScrollMovement ()
	{
		if (!CacheScrollView()) return;
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
		}
	}

	protected bool CacheScrollView ()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	/// <summary>Moves every item that is more than half the items' span from the region's centre to the other side.</summary>
	public void WrapContent ()
	{
		if (mPanel == null || mChildren.Count == 0) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		Vector3 center = transform.InverseTransformPoint(Vector3.Lerp(corners[0], corners[2], 0.5f));

		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			float distance = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
			if (distance < -extents)
			{
				t.localPosition += mHorizontal ? new Vector3(extents * 2f, 0f, 0f) : new Vector3(0f, extents * 2f, 0f);
				UpdateItem(t, i, mHorizontal);
			}
			else if (distance > extents)
			{
				t.localPosition -= mHorizontal ? new Vector3(extents * 2f, 0f, 0f) : new Vector3(0f, extents * 2f, 0f);
				UpdateItem(t, i, !mHorizontal);
			}
		}
	}

	/// <summary>The item has wrapped: forward (wrapPlus, to the entries after the last shown) or back.</summary>
	protected virtual void UpdateItem (Transform item, int index, bool wrapPlus) { }
}

/// <summary>Springs the scroll view above it so that a child comes to the centre of its region.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;

	GameObject mCenteredObject;

	/// <summary>The child last centred on.</summary>
	public GameObject centeredObject { get { return mCenteredObject; } }

	/// <summary>Centres on the child nearest the region's centre.</summary>
	public void Recenter ()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null) return;
		Vector3[] corners = panel.worldCorners;
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		Transform best = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < min) { min = d; best = t; }
		}
		if (best != null) CenterOn(best);
	}

	public void CenterOn (Transform target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		UIScrollView scroll = panel != null ? panel.GetComponent<UIScrollView>() : null;
		if (target == null || scroll == null) return;
		mCenteredObject = target.gameObject;

		Transform pt = panel.transform;
		Vector3[] corners = panel.worldCorners;
		Vector3 center = pt.InverseTransformPoint(Vector3.Lerp(corners[0], corners[2], 0.5f));
		Vector3 offset = pt.InverseTransformPoint(target.position) - center;
		if (!scroll.canMoveHorizontally) offset.x = 0f;
		if (!scroll.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, springStrength);
	}
}
