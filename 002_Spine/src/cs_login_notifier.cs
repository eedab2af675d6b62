/*
 * Sends its inspector-set kind and pending args to LoginSubject, logging an error while kind is
 * still 2000, then drops the args.
 */
using System.Collections;
using UnityEngine;

public class cs_login_notifier : MonoBehaviour {

	private ArrayList _args = null;

	[Range(2000, 2010)]
	public int NotifyKind = 2000;

	public ArrayList args
	{
		set{_args = value;}
		get{return _args;}
	}

	public void Notify()
	{
		if(NotifyKind == 2000) Debug.LogError("[LoginSubject] Default Notifykind. Prefab value lost?");
		LoginSubject.Instance.SubjectNotify(NotifyKind, _args);
		_args = null;
	}
}
