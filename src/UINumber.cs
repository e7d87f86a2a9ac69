/*
 * NGUI widget that draws a non-negative integer as a row of digit sprites from one atlas, taking
 * digit d as the sprite d places after the one named by zeroName. Setting the number, font size or
 * spacing rebuilds the digit list and the widget size in ProcessNumber. OnFill then emits one quad
 * per digit. The zero sprite's index is cached and is reset whenever the atlas or zero name
 * changes or the widget is marked changed.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

/// <summary>
/// Unifont style numbering. Is able to use a single UIWidget rather than n number of UI Textures (sprites).
/// </summary>

[AddComponentMenu("NGUI/UI/NGUI Number")]
[ExecuteInEditMode]
public class UINumber : UIWidget {
    [HideInInspector][SerializeField] private UIAtlas mAtlas;
    [SerializeField, HideInInspector] private string mZeroName;
    [HideInInspector][SerializeField] private int mFontSize;
    [SerializeField, HideInInspector] private long mNumber;
    [SerializeField, HideInInspector] private int mSpacing;

    private List<UISpriteData> mSpriteList = new List<UISpriteData>();
    private int mZeroIndex = -1;
    private float mFontScale = 1f;

    public override Material material { get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; } }

    public UIAtlas atlas {
        get {
            return mAtlas;
        }
        set {
            if (mAtlas != value) {
                RemoveFromPanel();
                mAtlas = value;
                // Reassigning the zero name resets the cached index, so it is looked up again in
                // the new atlas.
                zeroName = mZeroName;
            }
        }
    }

    public string zeroName {
        get {
            return mZeroName;
        }
        set {
            mZeroName = string.IsNullOrEmpty(value)? string.Empty : value;
            mZeroIndex = -1;
        }
    }

    public int baseSize {
        get {
            // Height of the zero sprite, which is the size a font scale of 1 stands for; it is 0
            // while the atlas is not valid.
            return isValid? mAtlas.spriteList[mZeroIndex].height : 0;
        }
    }

    public int fontSize {
        get {
            return mFontSize;
        }
        set {
            if (mFontSize != value) {
                mFontSize = value;
                ProcessNumber();
            }
        }
    }

    public int number {
        get {
            int n = 0;
            
            if(SysUtil.Max( mNumber, (long)int.MaxValue ) > int.MaxValue)
            { n = int.MaxValue; }
            else
            { n = (int)mNumber; }

            return n;
        }
        set {
            if (mNumber != value) {
                mNumber = value;
                ProcessNumber();
            }
        }
    }

    public long numberL {
        get {
            return mNumber;
        }
        set {
            if (mNumber != value) {
                mNumber = value;
                ProcessNumber();
            }
        }
    }

    public int spacing {
        get {
            return mSpacing;
        }
        set {
            if (mSpacing != value) {
                mSpacing = value;
                ProcessNumber();
            }
        }
    }

    public bool isValid {
        get {
            // Needs the zero sprite to exist with ten sprites from it onward: a zero at index 20
            // requires at least 30 sprites.
            return GetZeroIndex() >= 0 && mZeroIndex + 10 <= mAtlas.spriteList.Count;
        }
    }

    protected override void OnUpdate () {
        base.OnUpdate();
        if (mChanged) {
            // Clearing the cache makes GetZeroIndex search the atlas again the next time it is
            // used.
            mZeroIndex = -1;
        }
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) {
        if (mSpriteList.Count == 0) {
            return;
        }

        Color color = this.color;
        color.a = finalAlpha;
        Color32 color32 = atlas.premultipliedAlpha ? NGUITools.ApplyPMA(color) : color;

        Vector2 pivotOffset = this.pivotOffset;
        float vx1 = -pivotOffset.x * mWidth;
        float vy1 = -pivotOffset.y * mHeight;
        float spaceF = spacing;

        // The list holds digits least significant first, so walking it backwards lays them out
        // left to right. Each quad is its sprite width times the font scale wide and the widget
        // height tall, and the next quad starts after the spacing.
        for (int i = mSpriteList.Count - 1; i >= 0; --i) {
            UISpriteData sv = mSpriteList[i];
            float vx2 = vx1 + sv.width * mFontScale;
            float vy2 = vy1 + height;
            Rect uv = new Rect(sv.x, sv.y, sv.width, sv.height);
            uv = NGUIMath.ConvertToTexCoords(uv, mAtlas.texture.width, mAtlas.texture.height);

            // The vertex order bottom-left, top-left, top-right, bottom-right matches the UV
            // corners added below.
            verts.Add(new Vector3(vx1, vy1));
            verts.Add(new Vector3(vx1, vy2));
            verts.Add(new Vector3(vx2, vy2));
            verts.Add(new Vector3(vx2, vy1));

            uvs.Add(new Vector2(uv.xMin, uv.yMin));
            uvs.Add(new Vector2(uv.xMin, uv.yMax));
            uvs.Add(new Vector2(uv.xMax, uv.yMax));
            uvs.Add(new Vector2(uv.xMax, uv.yMin));

            cols.Add(color32);
            cols.Add(color32);
            cols.Add(color32);
            cols.Add(color32);

            vx1 = vx2 + spaceF;
        }
    }

    private void ProcessNumber () {
        int b = baseSize;
        // An invalid atlas leaves the previous digits and size untouched.
        if (b == 0) {
            return;
        }

        // A font size of 0 or less means the sprites' own height; with a base of 32 and a font
        // size of 16, the scale is 0.5.
        int fs = fontSize > 0? fontSize : b;
        mFontScale = (float)fs / b;
        mSpriteList.Clear();

        long n = numberL;
        if (n == 0) {
            mSpriteList.Add(mAtlas.spriteList[mZeroIndex]);
        } else {
            // Each pass peels off the lowest digit, so 305 adds the sprites for 5, 0 and 3 in that
            // order; a negative number adds nothing and draws nothing.
            while (n > 0) {
                long temp = n;
                n /= 10;
                long v = temp - n * 10;
                int lv = (v > int.MaxValue) ? int.MaxValue : (int)v;
                mSpriteList.Add(mAtlas.spriteList[mZeroIndex + lv]);
            }
        }

        int w = 0;
        foreach (UISpriteData sv in mSpriteList) {
            w += sv.width;
        }
        // Width is the scaled sum of digit widths, truncated, plus the spacing between digits:
        // three 20-pixel digits at scale 0.5 with spacing 2 give 30 + 4 = 34.
        width = (int)(w * mFontScale);
        height = fs;

        int c = mSpriteList.Count;
        if (c > 0) {
            width += (c - 1) * spacing;
        }

        MarkAsChanged();
    }

    private int GetZeroIndex () {
        if (mZeroIndex < 0) {
            // A name not found in the atlas yields -1, so the search repeats on each call until
            // one matches.
            mZeroIndex = (mAtlas != null && mAtlas.spriteList.Count > 0) ? mAtlas.spriteList.FindIndex(s => s.name.Equals(mZeroName)) : -1;
        }
        return mZeroIndex;
    }
}
