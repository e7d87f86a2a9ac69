// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A bar showing a value 0..1: the foreground widget is sized (or filled) to it; onChange is called when it changes.</summary>
public class UIProgressBar : UIWidgetContainer
{
	/// <summary>The bar whose onChange handlers are being called.</summary>
	static public UIProgressBar current;

	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;

	/// <summary>0 or 1 for a free value, else the number of values the bar can take.</summary>
	public int numberOfSteps = 0;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;
	int mFullWidth = -1;

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (before != this.value)
			{
				ForceUpdate();
				UIProgressBar prev = current;
				current = this;
				EventDelegate.Execute(onChange);
				current = prev;
			}
		}
	}

	/// <summary>The alpha of the bar's widgets.</summary>
	public float alpha
	{
		get
		{
			if (foregroundWidget != null) return foregroundWidget.alpha;
			if (backgroundWidget != null) return backgroundWidget.alpha;
			return 1f;
		}
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}

	/// <summary>Shows the value on the foreground: a sprite is filled, another widget is made as wide as the value.</summary>
	public void ForceUpdate ()
	{
		if (foregroundWidget == null) return;
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null) { sprite.fillAmount = value; return; }
		if (mFullWidth < 0) mFullWidth = foregroundWidget.width;
		foregroundWidget.width = Mathf.RoundToInt(mFullWidth * value);
	}
}

/// <summary>A bar whose value the player drags.</summary>
public class UISlider : UIProgressBar
{
	/// <summary>False stops the player from dragging the value.</summary>
	public bool enableScroll = true;
}

/// <summary>The bar of a scroll view: its value is how far the view is scrolled.</summary>
public class UIScrollBar : UISlider
{
	[SerializeField] float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}

/// <summary>A check box: a click turns it on or off; onChange is called when it changes.</summary>
public class UIToggle : UIWidgetContainer
{
	/// <summary>The toggle whose onChange handlers are being called.</summary>
	static public UIToggle current;

	/// <summary>The widget shown while the toggle is on.</summary>
	public UIWidget activeSprite;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mIsActive = false;

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive == value) return;
			mIsActive = value;
			if (activeSprite != null) activeSprite.alpha = value ? 1f : 0f;
			UIToggle prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	void OnClick ()
	{
		if (enabled) value = !value;
	}
}

/// <summary>A text field: what is typed goes into value and is shown on the label; onChange is called when it changes.</summary>
public class UIInput : UIWidgetContainer
{
	public UILabel label;

	public Color activeTextColor = Color.white;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue = "";

	bool mSelected = false;

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>Whether the field has the keyboard.</summary>
	public bool isSelected
	{
		get { return mSelected; }
		set { mSelected = value; UpdateLabel(); }
	}

	/// <summary>Shows the value on the label, in the active text colour while selected.</summary>
	public void UpdateLabel ()
	{
		if (label == null) return;
		label.text = mValue;
		if (mSelected) label.color = activeTextColor;
	}

	void OnClick () { if (enabled) isSelected = true; }
}
