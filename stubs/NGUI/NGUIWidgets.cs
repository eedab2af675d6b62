// Stand-in for NGUI (widgets, panels, atlases, fonts): plain state holders, no drawing.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Material mMat;

	public Color color { get { return mColor; } set { if (mColor != value) { mColor = value; MarkAsChanged(); } } }
	public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; color = c; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; MarkAsChanged(); } }
	public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); MarkAsChanged(); } }
	public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); MarkAsChanged(); } }
	public int depth { get { return mDepth; } set { mDepth = value; MarkAsChanged(); } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
	public virtual Material material { get { return mMat; } set { mMat = value; MarkAsChanged(); } }
	/// <summary>
	/// The setter ignores its value, whereas NGUI's UIWidget throws because it has no mainTexture
	/// setter.
	/// </summary>
	public virtual Texture mainTexture { get { return mMat != null ? mMat.mainTexture : null; } set { } }

	/// <summary>The panel that draws this widget (nearest UIPanel up the hierarchy).</summary>
	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

	public UIDrawCall drawCall { get { UIPanel p = panel; return p != null ? p.FindDrawCall(this) : null; } }

	public void SetDimensions(int w, int h) { mWidth = Mathf.Max(w, 2); mHeight = Mathf.Max(h, 2); MarkAsChanged(); }

	/// <summary>
	/// Empty here, so nothing is rebuilt; NGUI marks the widget so its panel redraws it.
	/// </summary>
	public virtual void MarkAsChanged() { }

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}

	/// <summary>The widget's rectangle in its own local space, placed by its pivot.</summary>
	public Bounds CalculateBounds()
	{
		Vector2 po = NGUIMath.GetPivotOffset(mPivot);
		Vector3 min = new Vector3(-po.x * mWidth, -po.y * mHeight, 0f);
		return new Bounds(min + new Vector3(mWidth * 0.5f, mHeight * 0.5f, 0f), new Vector3(mWidth, mHeight, 0f));
	}

	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Bounds b = CalculateBounds();
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, box.size.z);
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	public enum AdvancedType { Invisible, Sliced, Tiled }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert = false;
	public AdvancedType centerType = AdvancedType.Sliced;

	public virtual Type type { get { return mType; } set { mType = value; MarkAsChanged(); } }
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; MarkAsChanged(); } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); MarkAsChanged(); } }
	public bool invert { get { return mInvert; } set { mInvert = value; MarkAsChanged(); } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; MarkAsChanged(); } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; MarkAsChanged(); } }
	/// <summary>
	/// The setter ignores its value; NGUI's UISprite throws instead, because its material always
	/// comes from the atlas.
	/// </summary>
	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } set { } }

	/// <summary>The atlas entry named by spriteName; null when the atlas does not hold it.</summary>
	public UISpriteData GetAtlasSprite() { return mAtlas != null && !string.IsNullOrEmpty(mSpriteName) ? mAtlas.GetSprite(mSpriteName) : null; }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = GetAtlasSprite();
		if (sd != null && (mType == Type.Simple || mType == Type.Filled)) SetDimensions(sd.width, sd.height);
	}
}

/// <summary>NGUI 2.x name of a sliced sprite, still looked up by the game.</summary>
public class UISlicedSprite : UISprite
{
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	public override Texture mainTexture { get { return mTexture != null ? mTexture : base.mainTexture; } set { mTexture = value; MarkAsChanged(); } }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;
	[SerializeField] int mFontSize = 16;
	public FontStyle fontStyle = FontStyle.Normal;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public bool applyGradient = false;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public string text { get { return mText; } set { string v = value ?? ""; if (mText != v) { mText = v; MarkAsChanged(); } } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; MarkAsChanged(); } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; MarkAsChanged(); } }

	/// <summary>
	/// No glyphs are laid out, so the position cannot pick a link: the first [url=...] link in the
	/// text is returned, or null when there is none.
	/// </summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		int i = mText.IndexOf("[url=");
		if (i < 0) return null;
		int end = mText.IndexOf(']', i + 5);
		return end < 0 ? null : mText.Substring(i + 5, end - i - 5);
	}
}

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material mMaterial;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] UIAtlas mReplacement;

	public Material spriteMaterial { get { return mReplacement != null ? mReplacement.spriteMaterial : mMaterial; } set { mMaterial = value; } }
	public List<UISpriteData> spriteList { get { return mReplacement != null ? mReplacement.spriteList : mSprites; } set { mSprites = value; } }
	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value == this ? null : value; } }

	public UISpriteData GetSprite(string name)
	{
		if (mReplacement != null) return mReplacement.GetSprite(name);
		return string.IsNullOrEmpty(name) ? null : mSprites.Find(s => s.name == name);
	}
}

public class UIFont : MonoBehaviour
{
	[SerializeField] int mDefaultSize = 16;
	[SerializeField] UIFont mReplacement;

	public int defaultSize { get { return mReplacement != null ? mReplacement.defaultSize : mDefaultSize; } set { mDefaultSize = value; } }
	public UIFont replacement { get { return mReplacement; } set { mReplacement = value == this ? null : value; } }
}

/// <summary>A panel's batch of widgets; here one per panel, holding only its render queue.</summary>
public class UIDrawCall
{
	public enum Clipping { None, TextureMask, SoftClip }

	public string name;
	public int renderQueue;
	public int finalRenderQueue { get { return renderQueue; } }
}

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue { Automatic, StartAt, Explicit }

	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	/// <summary>Clip rectangle: centre (x, y) and size (z, w) in the panel's local space.</summary>
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
	public Vector2 clipOffset = Vector2.zero;
	public Vector2 clipSoftness = new Vector2(4f, 4f);
	[System.NonSerialized] public List<UIDrawCall> drawCalls = new List<UIDrawCall>();
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	public UIDrawCall FindDrawCall(UIWidget w)
	{
		// The panel's renderQueue mode is not consulted, so the queue is always
		// startingRenderQueue; NGUI batches widgets into several draw calls.
		if (drawCalls.Count == 0) drawCalls.Add(new UIDrawCall { name = "UIDrawCall " + name, renderQueue = startingRenderQueue });
		return drawCalls[0];
	}

	/// <summary>Sets the clip rectangle: (x, y) is its centre, width and height its size.</summary>
	public void SetRect(float x, float y, float width, float height) { baseClipRegion = new Vector4(x, y, width, height); }
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();
	public int manualHeight = 720;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public static void Broadcast(string funcName)
	{
		foreach (UIRoot r in list.ToArray()) if (r != null) r.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
