/*
 * Sends NotifyKind with the stored args to MonopolySubject and then clears args, so each payload
 * goes out once.
 */
using UnityEngine;
using System.Collections;

public class cs_monopoly_notifier : MonoBehaviour
{
	private ArrayList _args;
	[Range(2000f, 2020f)]
	public int NotifyKind;

	public ArrayList args { get { return _args; } set { _args = value; } }

	public void Notify()
	{
		MonopolySubject.Instance.SubjectNotify(NotifyKind, _args);
		_args = null;
	}
}
