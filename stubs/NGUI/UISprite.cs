// Stand-in for NGUI (the UI framework of every screen; a paid asset-store package, not in any registry).
// Written from the game's callers: only the members they use, doing the real work.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A widget showing one sprite of an atlas, possibly only partly filled (gauges, cool-downs).</summary>
public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) { mAtlas = value; mChanged = true; } }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mChanged = true; } }
	}

	/// <summary>How much of the sprite is shown, 0..1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mFillAmount != v) { mFillAmount = v; mChanged = true; }
		}
	}
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIWidget
{
	/// <summary>A second tint the texture is drawn with.</summary>
	public Color color2 = Color.white;

	[SerializeField] Texture mTexture;
	[SerializeField] Shader mShader;

	/// <summary>The texture shown: the one set, else the material's.</summary>
	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : base.mainTexture; }
		set { if (mTexture != value) { RemoveFromPanel(); mTexture = value; mChanged = true; } }
	}

	public override Shader shader
	{
		get { return mShader != null ? mShader : base.shader; }
		set { if (mShader != value) { mShader = value; mChanged = true; } }
	}
}

/// <summary>The place and size of one sprite in an atlas texture, in pixels.</summary>
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0;
	public int y = 0;
	public int width = 0;
	public int height = 0;
}

/// <summary>A texture holding many sprites, with the list of where each is.</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] bool mPremultipliedAlpha = false;
	[SerializeField] Material mMaterial;

	/// <summary>The material the sprites are drawn with; its texture holds them.</summary>
	public Material spriteMaterial
	{
		get { return mMaterial; }
		set { mMaterial = value; }
	}

	public Texture texture { get { return mMaterial != null ? mMaterial.mainTexture : null; } }

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value ?? new List<UISpriteData>(); }
	}

	public bool premultipliedAlpha { get { return mPremultipliedAlpha; } }
}

/// <summary>Helpers of the UI.</summary>
static public class NGUITools
{
	/// <summary>The first T on the object or above it.</summary>
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	static public T FindInParents<T> (Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>Puts the children of the object, all the way down, on the layer.</summary>
	static public void SetChildLayer (Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}

	/// <summary>The colour with its alpha premultiplied into red, green and blue.</summary>
	static public Color ApplyPMA (Color c)
	{
		if (c.a != 1f)
		{
			c.r = Mathf.Lerp(0f, c.r, c.a);
			c.g = Mathf.Lerp(0f, c.g, c.a);
			c.b = Mathf.Lerp(0f, c.b, c.a);
		}
		return c;
	}
}

/// <summary>Maths of the UI.</summary>
static public class NGUIMath
{
	/// <summary>A rectangle in pixels of a texture of the given size, as texture coordinates (0..1, origin bottom-left).</summary>
	static public Rect ConvertToTexCoords (Rect rect, int width, int height)
	{
		Rect final = rect;
		if (width != 0f && height != 0f)
		{
			final.xMin = rect.xMin / width;
			final.xMax = rect.xMax / width;
			final.yMin = 1f - rect.yMax / height;
			final.yMax = 1f - rect.yMin / height;
		}
		return final;
	}
}
