// Stand-in for NGUI (NGUITools, NGUIMath): the helpers the game calls, over the engine stand-in.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates prefab under parent with a reset local transform, on parent's layer unless one is given.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab, int layer = -1)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = layer == -1 ? parent.layer : layer;
		}
		return go;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	/// <summary>Destroys an object; a GameObject (or a Transform's GameObject) is first taken out of its parent.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Transform) obj = ((Transform)obj).gameObject;
		if (obj is GameObject) ((GameObject)obj).transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyChildren(Transform t)
	{
		while (t.childCount > 0) Destroy(t.GetChild(0).gameObject);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>Tells every widget under go that its parent changed.</summary>
	public static void MarkParentAsChanged(GameObject go)
	{
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) w.MarkAsChanged();
	}

	/// <summary>Plays the clip once on the scene's audio listener object.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null || volume <= 0.01f) return null;
		AudioListener listener = Object.FindObjectOfType<AudioListener>();
		if (listener == null) return null;
		AudioSource source = listener.GetComponent<AudioSource>();
		if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}
}

public static class NGUIMath
{
	/// <summary>Where the pivot sits inside a rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>Bounds, in relativeTo's local space, of the active widgets under content.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Bounds result = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			Bounds b = w.CalculateBounds();
			foreach (Vector3 corner in new[] { b.min, b.max, new Vector3(b.min.x, b.max.y, 0f), new Vector3(b.max.x, b.min.y, 0f) })
			{
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any) { result = new Bounds(p, Vector3.zero); any = true; }
				else result.Encapsulate(p);
			}
		}
		return result;
	}
}
