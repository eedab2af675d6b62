/*
 * Creates one lobby activity button from a prefab under a given parent and lets callers set its
 * two sprite names and their draw order. The two constructors differ only in which prefab they
 * load; the bool argument is never read.
 */
using UnityEngine;

public class cs_activity_object
{
	private GameObject _object;
	private GameObject _button;

	public cs_activity_object(GameObject parent)
	{
		GameObject prefab = GMethod.loadPrefab("_prefab/ngui/lobby/activities_event_object");
		// If the prefab fails to load, _object and _button stay null, and setIcon and setOrder
		// then cannot reach their sprites.
		if(prefab != null)
		{
			GameObject obj = GameObject.Instantiate(prefab) as GameObject;
			obj.transform.parent = parent.transform;
			obj.transform.localScale = Vector3.one;
			// Copies the prefab's own local offset so the instance sits at the same place relative
			// to its new parent.
			obj.transform.localPosition = prefab.transform.localPosition;
			_object = obj;
			_button = GMethod.bindGameObject(_object,"button_table");
		}


	}

	public cs_activity_object(GameObject parent,bool _sub)
	{
		GameObject prefab = GMethod.loadPrefab("_prefab/ngui/lobby/activities_event_sub");
		if(prefab != null)
		{
			GameObject obj = GameObject.Instantiate(prefab) as GameObject;
			obj.transform.parent = parent.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = prefab.transform.localPosition;
			_object = obj;
			_button = GMethod.bindGameObject(_object,"button_table");
		}
	}

	public GameObject getObj
	{
		get{ return _object;}
	}

	public GameObject getBtn
	{
		get{ return _button;}
	}

	public void setIcon(string name)
	{
		_button.transform.FindChild("sprite01").GetComponent<UISprite>().spriteName = name+"_01";
		_button.transform.FindChild("sprite02").GetComponent<UISprite>().spriteName = name+"_02";
	}

	public void setOrder(int _depth)
	{
		// sprite01 is drawn one step above sprite02. With depth 5, sprite01 gets 6 and sprite02
		// gets 5.
		_button.transform.FindChild("sprite01").GetComponent<UIWidget>().depth = _depth +1;
		_button.transform.FindChild("sprite02").GetComponent<UIWidget>().depth = _depth;
	}
}
