// Stand-in for NGUI (input: UICamera, UIEventListener, EventDelegate, buttons): events arrive as messages
// (OnPress / OnClick / OnDrag...) sent to the object, as NGUI sends them; nothing is raycast or drawn.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static List<UICamera> list = new List<UICamera>();
	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector3 lastWorldPosition;

	/// <summary>The camera of the first UICamera, or the main camera when there is none.</summary>
	public static Camera mainCamera
	{
		get
		{
			UICamera uc = list.Count > 0 ? list[0] : null;
			return uc != null ? uc.GetComponent<Camera>() : Camera.main;
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>
	/// Delivers an event to an active object as NGUI does: the named message (OnClick, OnPress,
	/// OnDrag, ...) goes to every script on it, the UIEventListener and UIButton included.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		// Unlike NGUI, where Notify only sends the message, this stub also sets currentCamera,
		// adds an OnDrag Vector2 delta to currentTouch.pos and moves lastWorldPosition to the
		// object's position.
		if (!NGUITools.GetActive(go)) return;
		currentCamera = mainCamera;
		if (funcName == "OnDrag" && obj is Vector2) currentTouch.pos += (Vector2)obj;
		lastWorldPosition = go.transform.position;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VoidDelegate onDragStart;
	public VoidDelegate onDragEnd;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	public bool oneShot;
	// Set in a prefab: a method of a script there, called by name (copied with the prefab, target remapped).
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	public EventDelegate() { }

	public EventDelegate(Callback call) { mCallback = call; }

	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public bool Execute()
	{
		if (mCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			System.Reflection.MethodInfo m = null;
			for (System.Type t = mTarget.GetType(); t != null && m == null; t = t.BaseType)
				m = t.GetMethod(mMethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m == null) return false;
			m.Invoke(mTarget, null);
			return true;
		}
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	/// <summary>Runs every delegate in order; one-shot delegates are dropped after they ran.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del != null && del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	/// <summary>Adds the callback unless the list already holds it; returns its delegate.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.mCallback == callback) return d;
		EventDelegate ed = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(ed);
		return ed;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { if (list != null && ev != null && !list.Contains(ev)) list.Add(ev); }

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		list.Clear();
		return Add(list, callback, false);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		return list != null && list.RemoveAll(d => d != null && d.mCallback == callback) > 0;
	}
}

/// <summary>Tints the target widget by state: normal, hover, pressed, disabled.</summary>
public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
	public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
	public Color disabledColor = Color.grey;

	protected Color mDefaultColor = Color.white;
	protected bool mInitDone;
	protected UIWidget mWidget;
	protected State mState = State.Normal;

	public Color defaultColor
	{
		get { if (!mInitDone) OnInit(); return mDefaultColor; }
		set { if (!mInitDone) OnInit(); mDefaultColor = value; if (mState == State.Normal) SetState(State.Normal, true); }
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mDefaultColor = mWidget.color;
	}

	protected virtual void Start() { if (!mInitDone) OnInit(); if (!isEnabled) SetState(State.Disabled, true); }

	protected virtual void OnPress(bool isPressed) { if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false); }

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		mState = state;
		if (mWidget == null) return;
		// The colour is set at once and instant is ignored; NGUI tweens it over the button's
		// duration unless instant is true.
		mWidget.color = state == State.Hover ? hover : state == State.Pressed ? pressed : state == State.Disabled ? disabledColor : mDefaultColor;
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] bool mClickable = true;

	/// <summary>Enabled and clickable; the collider, when there is one, is switched with it.</summary>
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			// With no collider, the stored mClickable decides here, whereas NGUI's UIButton
			// reports false unless an enabled collider is present.
			return col != null ? col.enabled : mClickable;
		}
		set
		{
			if (isEnabled == value) return;
			mClickable = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	Vector3 mScale;
	bool mStarted;

	void Start() { Init(); }

	void Init() { if (!mStarted) { mStarted = true; if (tweenTarget == null) tweenTarget = transform; mScale = tweenTarget.localScale; } }

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Init();
		// The scale is set at once here; NGUI's UIButtonScale tweens it over its duration and also
		// reacts to hover.
		tweenTarget.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	[Range(0f, 1f)] public float volume = 1f;
	[Range(0f, 2f)] public float pitch = 1f;

	void OnClick() { if (enabled) NGUITools.PlaySound(audioClip, volume, pitch); }
}

/// <summary>Passes presses and drags on this object to the scroll view above it.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start() { if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject); }

	void OnPress(bool pressed) { if (scrollView != null && enabled) scrollView.Press(pressed); }

	void OnDrag(Vector2 delta) { if (scrollView != null && enabled) scrollView.Drag(delta); }
}
