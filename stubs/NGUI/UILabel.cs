// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A widget that shows text; the host prints the text of the active ones as what is on screen.</summary>
public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeHeight, ResizeFreely }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] UIFont mFont;
	[SerializeField] int mSpacingY = 0;
	[SerializeField] int mMaxLineCount = 0;

	/// <summary>Set when the text must be laid out again (printedSize, and the size when it follows the text).</summary>
	bool mProcess = true;
	Vector2 mPrintedSize = Vector2.zero;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			if (mText != value) { mText = value; mChanged = true; mProcess = true; }
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { if (mFontSize != value) { mFontSize = value; mChanged = true; mProcess = true; } }
	}

	public Overflow overflow
	{
		get { return mOverflow; }
		set { if (mOverflow != value) { mOverflow = value; mChanged = true; mProcess = true; } }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { if (mAlignment != value) { mAlignment = value; mChanged = true; } }
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { if (mFont != value) { mFont = value; mChanged = true; mProcess = true; } }
	}

	/// <summary>Pixels between two lines.</summary>
	public int spacingY
	{
		get { return mSpacingY; }
		set { if (mSpacingY != value) { mSpacingY = value; mChanged = true; mProcess = true; } }
	}

	/// <summary>The most lines shown; 0 for no limit.</summary>
	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { if (mMaxLineCount != value) { mMaxLineCount = Mathf.Max(value, 0); mChanged = true; mProcess = true; } }
	}

	/// <summary>The size of the text as shown, markup left out, wrapped to the width.</summary>
	public Vector2 printedSize { get { ProcessText(); return mPrintedSize; } }

	/// <summary>A label that resizes freely is as wide as its text.</summary>
	public override int width
	{
		get { ProcessText(); return base.width; }
		set { base.width = value; mProcess = true; }
	}

	/// <summary>A label that resizes its height (or freely) is as high as its text.</summary>
	public override int height
	{
		get { ProcessText(); return base.height; }
		set { base.height = value; mProcess = true; }
	}

	/// <summary>Lays the text out: it is broken at each new line and wherever the next character would pass the width
	/// (unless the label resizes freely), cut to maxLineCount lines; lines are fontSize high, spacingY apart.</summary>
	void ProcessText ()
	{
		if (!mProcess) return;
		mProcess = false;

		bool freely = mOverflow == Overflow.ResizeFreely;
		BMFont font = mFont != null ? mFont.bmFont : null;
		List<float> lines = new List<float>();
		float line = 0f;
		bool any = false;
		foreach (char c in NGUIText.StripSymbols(mText))
		{
			any = true;
			if (c == '\n') { lines.Add(line); line = 0f; continue; }
			float advance = font != null ? font.GetAdvance(c, mFontSize) : (c < 0x80 ? mFontSize * 0.5f : mFontSize);
			if (!freely && line > 0f && line + advance > mWidth) { lines.Add(line); line = 0f; }
			line += advance;
		}
		if (any) lines.Add(line);
		if (mMaxLineCount > 0 && lines.Count > mMaxLineCount) lines.RemoveRange(mMaxLineCount, lines.Count - mMaxLineCount);

		float w = 0f;
		foreach (float l in lines) w = Mathf.Max(w, l);
		float h = lines.Count > 0 ? lines.Count * mFontSize + (lines.Count - 1) * mSpacingY : 0f;
		mPrintedSize = new Vector2(w, h);

		if (freely) mWidth = Mathf.CeilToInt(w);
		if (freely || mOverflow == Overflow.ResizeHeight) mHeight = Mathf.CeilToInt(h);
	}
}

/// <summary>A bitmap font that labels draw with.</summary>
public class UIFont : MonoBehaviour
{
	[SerializeField] BMFont mFont = new BMFont();

	/// <summary>The font's glyphs.</summary>
	public BMFont bmFont
	{
		get { return mFont; }
		set { mFont = value ?? new BMFont(); }
	}
}

/// <summary>One character of a bitmap font: how far it moves the pen, in pixels of the font's size.</summary>
public class BMGlyph
{
	public int index;
	public int advance;
}

/// <summary>The glyphs of a bitmap font. A font that holds none is one whose art (the glyph sheet) is not here:
/// it draws every character, full-width ones one size wide and the others half as wide.</summary>
public class BMFont
{
	int mSize = 16;
	readonly Dictionary<int, BMGlyph> mGlyphs = new Dictionary<int, BMGlyph>();

	/// <summary>The size the glyphs were made at.</summary>
	public int charSize { get { return mSize; } set { mSize = value; } }

	public bool isValid { get { return mGlyphs.Count > 0; } }

	/// <summary>The glyph of the character, or null when the font does not have it.</summary>
	public BMGlyph GetGlyph (int index)
	{
		BMGlyph glyph;
		if (mGlyphs.TryGetValue(index, out glyph)) return glyph;
		if (isValid) return null;
		return new BMGlyph { index = index, advance = index < 0x80 ? mSize / 2 : mSize };
	}

	/// <summary>How far the character moves the pen at the given font size.</summary>
	public float GetAdvance (int index, int fontSize)
	{
		BMGlyph glyph = GetGlyph(index);
		if (glyph == null || mSize <= 0) return 0f;
		return glyph.advance * (float)fontSize / mSize;
	}
}

/// <summary>Text rules of labels: alignment and the colour/style markup in square brackets.</summary>
static public class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	/// <summary>The text without its markup: [rrggbb], [rrggbbaa], [-], [b], [/b], [i], [/i], [u], [/u], [s], [/s], [sub], [/sub], [sup], [/sup], [c], [/c], [url=...], [/url]; an escaped "[[]" stays as "[".</summary>
	static public string StripSymbols (string text)
	{
		if (text == null) return null;
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int len = text[i] == '[' ? SymbolLength(text, i) : 0;
			if (len == -1) { sb.Append('['); i += 3; continue; }
			if (len > 0) { i += len; continue; }
			sb.Append(text[i++]);
		}
		return sb.ToString();
	}

	/// <summary>Escapes each "[" so that the text shows as written and is not read as markup.</summary>
	static public string EscapeSymbol (string text)
	{
		return text == null ? null : text.Replace("[", "[[]");
	}

	/// <summary>The length of the markup starting at index, 0 if none, -1 for an escaped bracket.</summary>
	static int SymbolLength (string text, int index)
	{
		int close = text.IndexOf(']', index + 1);
		if (close < 0) return 0;
		string inner = text.Substring(index + 1, close - index - 1);
		if (inner == "[") return -1;
		switch (inner)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
				return inner.Length + 2;
		}
		if (inner.StartsWith("url=")) return inner.Length + 2;
		if ((inner.Length == 6 || inner.Length == 8) && IsHex(inner)) return inner.Length + 2;
		return 0;
	}

	static bool IsHex (string s)
	{
		foreach (char c in s)
			if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))) return false;
		return true;
	}
}
