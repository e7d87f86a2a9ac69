// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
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

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			if (mText != value) { mText = value; mChanged = true; }
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { if (mFontSize != value) { mFontSize = value; mChanged = true; } }
	}

	public Overflow overflow
	{
		get { return mOverflow; }
		set { if (mOverflow != value) { mOverflow = value; mChanged = true; } }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { if (mAlignment != value) { mAlignment = value; mChanged = true; } }
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { if (mFont != value) { mFont = value; mChanged = true; } }
	}
}

/// <summary>A bitmap font that labels draw with.</summary>
public class UIFont : MonoBehaviour { }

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
