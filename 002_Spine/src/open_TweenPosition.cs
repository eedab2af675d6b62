/*
 * Starts the TweenPosition on the same object with a one-second delay when open is called. Start
 * must run first to cache the component.
 */
using UnityEngine;
using System.Xml.Serialization;
using Holoville.HOTween;

public class open_TweenPosition : MonoBehaviour
{
	private TweenPosition open_com;

	void Start () 
	{
		this.open_com = this.gameObject.transform.GetComponent<TweenPosition>();
	}

	public void open()
	{
		this.open_com.delay = 1.0f;
		this.open_com.enabled = true;
	}
}
