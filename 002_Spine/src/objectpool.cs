using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out instances of one base object, reusing an instance only once it has been idle longer
/// than the effect duration; it never deletes or deactivates instances.
/// </summary>
public class ObjectPool {
	public GameObject BaseObject
	{
		get{ return _baseObject; }
		set{ _baseObject = value; }
	}
	
	//returns a sleeping instance of the base object. It creates instances if required
	public GameObject GetObject()
	{
		GameObject anObject = null;
		if(_pool.Count > 0)
		{
			foreach (KeyValuePair<GameObject, DateTime> kvp in _pool)
			{
				//take the first object that has been idle longer than the effect duration
				TimeSpan span = DateTime.UtcNow.Subtract(kvp.Value);
				// Reuse is decided by elapsed time alone, so a caller must finish with an object
				// within the duration or it may be handed out again.
				if (span.TotalSeconds > _duration)
				{
					anObject  = kvp.Key;
					// Restamping marks the instance busy for another full duration.
					_pool[kvp.Key] = DateTime.UtcNow;
					break;
				}
			}
		}
		if(anObject == null)
		{
			anObject = GameObject.Instantiate(_baseObject) as GameObject;
			// A name like "fx(Clone)" becomes "fx(Pool)".
			anObject.name = anObject.name.Replace("(Clone)", string.Empty) + "(Pool)";
			_pool.Add(anObject, DateTime.UtcNow);
		}
		return anObject;
	}
	
	public ObjectPool(double effectDuration)
	{
		_pool = new Dictionary<GameObject, DateTime>();
		// The small margin keeps an instance fetched exactly at the duration boundary from
		// counting as free.
		_duration = effectDuration + 0.01;
	}
	
	~ObjectPool()
	{
		_baseObject = null;
		if(_pool != null)
		{
			_pool.Clear();
		}
	}
	
	private GameObject _baseObject;
	private Dictionary<GameObject, DateTime> _pool;
	private double _duration;
}
