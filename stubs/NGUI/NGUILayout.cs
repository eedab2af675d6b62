// Stand-in for NGUI (layout and value controls: UIGrid, UITable, UIScrollView, SpringPanel, progress
// bars, UIToggle, UIInput, UIPopupList): positions and values are kept and reported; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places its active children on a grid of fixed cells, starting at its own origin.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	/// <summary>The children that take a cell (only active ones when hideInactive), in sorting order.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = CellChildren(transform, hideInactive, sorting == Sorting.Alphabetic);
		if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}

	/// <summary>The children that take a cell (only active ones when hideInactive), in child order or by
	/// name. Also used by UITable.</summary>
	internal static List<Transform> CellChildren(Transform myTrans, bool hideInactive, bool alphabetic)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	public void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (pivot == UIWidget.Pivot.TopLeft || list.Count == 0) return;
		// The block spans x 0..w and y -h..0; it is shifted so that the pivot point lands on the origin.
		float w = (arrangement == Arrangement.Horizontal ? maxX : maxY) * cellWidth;
		float h = (arrangement == Arrangement.Horizontal ? maxY : maxX) * cellHeight;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		Vector3 shift = new Vector3(-po.x * w, (1f - po.y) * h, 0f);
		foreach (Transform t in list) t.localPosition += shift;
	}
}

/// <summary>Places its active children in rows of columns, each cell as large as the widgets it holds.</summary>
public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic }

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public void Reposition()
	{
		List<Transform> list = UIGrid.CellChildren(transform, hideInactive, sorting == Sorting.Alphabetic);
		int cols = columns > 0 ? Mathf.Min(columns, list.Count) : list.Count;
		if (cols == 0) return;
		int rows = (list.Count + cols - 1) / cols;

		// Each child's bounds in its own space, scaled; column widths and row heights are the largest held.
		Bounds[] bounds = new Bounds[list.Count];
		float[] colWidth = new float[cols], rowHeight = new float[rows];
		for (int i = 0; i < list.Count; ++i)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i], list[i]);
			b = new Bounds(Vector3.Scale(b.center, list[i].localScale), Vector3.Scale(b.size, list[i].localScale));
			bounds[i] = b;
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
		}

		float top = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float left = 0f;
			for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
			{
				int i = r * cols + c;
				Transform t = list[i];
				Bounds b = bounds[i];
				// The child's bounds start at the cell's left edge and at its top (Down) or bottom (Up) edge.
				float px = left + padding.x - b.min.x;
				float py = direction == Direction.Down ? -(top + padding.y) - b.max.y : top + padding.y - b.min.y;
				t.localPosition = new Vector3(px, py, t.localPosition.z);
				left += colWidth[c] + padding.x * 2f;
			}
			top += rowHeight[r] + padding.y * 2f;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public bool disableDragIfFits = false;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected Bounds mBounds;
	protected bool mCalculatedBounds = false;
	protected Vector3 mMomentum = Vector3.zero;
	protected bool mPressed = false;

	public UIPanel panel { get { Init(); return mPanel; } }

	void Init()
	{
		if (mTrans == null) mTrans = transform;
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
	}

	protected virtual void Awake() { Init(); }

	/// <summary>Bounds of the content widgets in the panel's space, unless already worked out.</summary>
	public Bounds bounds
	{
		get
		{
			Init();
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || movement == Movement.Custom; } }
	bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || movement == Movement.Custom; } }

	/// <summary>The visible area in the panel's space: centre (x, y) and size (z, w), less the soft edges.</summary>
	Vector4 viewRegion
	{
		get
		{
			Vector4 clip = mPanel.baseClipRegion;
			clip.x += mPanel.clipOffset.x;
			clip.y += mPanel.clipOffset.y;
			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) { clip.z -= mPanel.clipSoftness.x * 2f; clip.w -= mPanel.clipSoftness.y * 2f; }
			return clip;
		}
	}

	/// <summary>Whether the content is larger than the view along the movement, so dragging can move it.</summary>
	protected virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			Init();
			if (mPanel == null) return true;
			Bounds b = bounds;
			Vector4 clip = viewRegion;
			return (canMoveHorizontally && b.size.x > clip.z) || (canMoveVertically && b.size.y > clip.w);
		}
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Moves the content by relative, keeping the clip area where it is on screen.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		Init();
		mTrans.localPosition += relative;
		mPanel.clipOffset = mPanel.clipOffset - new Vector2(relative.x, relative.y);
		UpdateScrollbars(false);
	}

	/// <summary>
	/// Scrolls so that the view sits at the given fraction of the content: 0 is the left / top end,
	/// 1 the right / bottom end.
	/// </summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Init();
		if (mPanel == null) return;
		DisableSpring();
		Bounds b = bounds;
		Vector4 clip = viewRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		Vector2 center = new Vector2(clip.x, clip.y);
		if (canMoveHorizontally) center.x = b.size.x > clip.z ? Mathf.Lerp(b.min.x + hx, b.max.x - hx, x) : b.min.x + hx;
		if (canMoveVertically) center.y = b.size.y > clip.w ? Mathf.Lerp(b.max.y - hy, b.min.y + hy, y) : b.max.y - hy;
		Vector2 newOffset = mPanel.clipOffset + center - new Vector2(clip.x, clip.y);
		Vector2 d = newOffset - mPanel.clipOffset;
		mTrans.localPosition -= new Vector3(d.x, d.y, 0f);
		mPanel.clipOffset = newOffset;
		if (updateScrollbars) UpdateScrollbars(false);
	}

	public void ResetPosition()
	{
		if (!NGUITools.GetActive(gameObject)) return;
		mCalculatedBounds = false;
		SetDragAmount(0f, 0f, false);
		SetDragAmount(0f, 0f, true);
	}

	/// <summary>Brings the content back inside the view (at once) and refreshes the scroll bars.</summary>
	public void UpdatePosition()
	{
		mCalculatedBounds = false;
		RestrictWithinBounds(true);
		UpdateScrollbars(false);
	}

	/// <summary>Sets the scroll bars' values and sizes from where the view sits over the content.</summary>
	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		Init();
		if (mPanel == null) return;
		if (recalculateBounds) mCalculatedBounds = false;
		Bounds b = bounds;
		Vector4 clip = viewRegion;
		if (horizontalScrollBar != null) SetBar(horizontalScrollBar, b.size.x, clip.z, (clip.x - clip.z * 0.5f) - b.min.x);
		if (verticalScrollBar != null) SetBar(verticalScrollBar, b.size.y, clip.w, b.max.y - (clip.y + clip.w * 0.5f));
	}

	static void SetBar(UIProgressBar bar, float contentSize, float viewSize, float scrolled)
	{
		float range = contentSize - viewSize;
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null) sb.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
		bar.value = range > 0f ? Mathf.Clamp01(scrolled / range) : 0f;
	}

	/// <summary>Springs (or, when instant, moves) the content back so that it fills the view.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Init();
		if (mPanel == null) return false;
		Bounds b = bounds;
		Vector4 clip = viewRegion;
		Vector3 offset = Vector3.zero;
		if (canMoveHorizontally) offset.x = Constrain(b.min.x, b.max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f, true);
		if (canMoveVertically) offset.y = Constrain(b.min.y, b.max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f, false);
		if (offset.sqrMagnitude < 0.01f) return false;
		if (instant) MoveRelative(offset);
		else SpringPanel.Begin(gameObject, mTrans.localPosition + offset, 13f).strength = 8f;
		return true;
	}

	/// <summary>Shift that brings content [min, max] to cover view [vmin, vmax]; short content keeps to the start.</summary>
	static float Constrain(float min, float max, float vmin, float vmax, bool startAtMin)
	{
		if (max - min < vmax - vmin) return startAtMin ? vmin - min : vmax - max;
		if (min > vmin) return vmin - min;
		if (max < vmax) return vmax - max;
		return 0f;
	}

	/// <summary>A press starts a drag; the release ends it, springs the content back and tells the listeners.</summary>
	public void Press(bool pressed)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		if (pressed)
		{
			if (!shouldMove) return;
			mPressed = true;
			mMomentum = Vector3.zero;
			DisableSpring();
			if (onDragStarted != null) onDragStarted();
		}
		else if (mPressed)
		{
			mPressed = false;
			RestrictWithinBounds(false);
			if (onDragFinished != null) onDragFinished();
			if (GetComponent<SpringPanel>() == null || !GetComponent<SpringPanel>().enabled) { if (onStoppedMoving != null) onStoppedMoving(); }
		}
	}

	public void Drag(Vector2 delta)
	{
		if (!mPressed || !enabled) return;
		Vector3 offset = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
		mMomentum = Vector3.Lerp(mMomentum, offset, 0.5f);
		MoveRelative(offset);
	}
}

/// <summary>Springs a panel's position to a target over the frame clock, keeping its clip area in place.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;
	Transform mTrans;
	UIScrollView mDrag;

	void Start()
	{
		mPanel = GetComponent<UIPanel>();
		mDrag = GetComponent<UIScrollView>();
		mTrans = transform;
	}

	void Update()
	{
		if (mTrans == null) Start();
		Vector3 before = mTrans.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		bool done = (target - after).sqrMagnitude < 0.01f;
		if (done) { after = target; enabled = false; }
		mTrans.localPosition = after;
		Vector3 d = after - before;
		if (mPanel != null) mPanel.clipOffset = mPanel.clipOffset - new Vector2(d.x, d.y);
		if (mDrag != null) mDrag.UpdateScrollbars(false);
		if (done)
		{
			if (onFinished != null) onFinished();
			if (mDrag != null && mDrag.onStoppedMoving != null) mDrag.onStoppedMoving();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;
	[SerializeField] protected float mValue = 1f;

	/// <summary>Value from 0 to 1; a change runs onChange with current set to this bar.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}

public class UIScrollBar : UIProgressBar
{
	[SerializeField] float mSize = 1f;
	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;
	public int group = 0;
	public bool startsActive = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;
	bool mStarted = false;

	/// <summary>On or off; turning one on turns off the others of its group. A change runs onChange.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) { startsActive = value; return; }
			if (mIsActive == value) return;
			if (group != 0 && !value && !optionCanBeNone && !AnyOtherActive()) return;
			mIsActive = value;
			if (group != 0 && value) foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.value = false;
			UIToggle before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
		}
	}

	bool AnyOtherActive() { foreach (UIToggle t in list) if (t != this && t.group == group && t.mIsActive) return true; return false; }

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mIsActive = startsActive;
	}

	void OnClick() { if (enabled) { Start(); value = !value; } }
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public UILabel label;
	public bool submitOnUnselect = false;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected string mValue = "";
	protected string mDefaultText = "";
	bool mInit = false;

	void Init()
	{
		if (mInit) return;
		mInit = true;
		if (label == null) label = GetComponent<UILabel>();
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null && string.IsNullOrEmpty(mDefaultText) && string.IsNullOrEmpty(mValue)) mDefaultText = label.text;
	}

	/// <summary>Text shown while the value is empty.</summary>
	public string defaultText
	{
		get { Init(); return mDefaultText; }
		set { Init(); mDefaultText = value; UpdateLabel(); }
	}

	/// <summary>The typed text; a change shows it on the label and runs onChange.</summary>
	public string value
	{
		get { Init(); return mValue; }
		set
		{
			Init();
			string v = value ?? "";
			if (mValue == v) return;
			mValue = v;
			UpdateLabel();
			UIInput before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
		}
	}

	void UpdateLabel() { if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue; }

	/// <summary>Runs onSubmit with current set to this input.</summary>
	public void Submit()
	{
		UIInput before = current;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = before; }
	}

	void OnSelect(bool isSelected) { if (!isSelected && submitOnUnselect) Submit(); }
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public int fontSize = 16;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;

	/// <summary>The chosen item; a change runs onChange with current set to this list.</summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
		}
	}

	void Start() { if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0]; }
}
