/*
 * Animation event callbacks that turn the gate entrance and exit animations into BossFightSubject
 * notifications: entrance sends event 1011 and exit sends 1012, with 0 at the start and 1 at the
 * end.
 */
using UnityEngine;
using System.Collections;

public class cs_boss_animation_event : MonoBehaviour {

	public cs_boss_animation_event(){}

	//大門入場開始
	public void cbGateOnStart()
	{
		ArrayList args = new ArrayList();
		args.Add(0);
		BossFightSubject.Instance.SubjectNotify(1011, args);
	}

	//大門入場結束
	public void cbGateOnEnd()
	{
		ArrayList args = new ArrayList();
		args.Add(1);
		BossFightSubject.Instance.SubjectNotify(1011, args);
	}

	//大門退場開始
	public void cbGateOffStart()
	{
		ArrayList args = new ArrayList();
		args.Add(0);
		BossFightSubject.Instance.SubjectNotify(1012, args);
	}

	//大門退場結束
	public void cbGateOffEnd()
	{
		// The coroutine is started by its name string, so that string must keep matching
		// CallGateOffEndEvent; the exit-end notice goes out one second later.
		StartCoroutine("CallGateOffEndEvent");
	}

	IEnumerator CallGateOffEndEvent()
	{
		yield return new WaitForSeconds(1);
		ArrayList args = new ArrayList();
		args.Add(1);
		BossFightSubject.Instance.SubjectNotify(1012, args);
	}
}
