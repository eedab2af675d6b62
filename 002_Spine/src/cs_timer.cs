/*
 * Keeps one Unity coroutine per PELMEVOTimer ID in _LiveTimers. Each coroutine waits the timer's
 * interval, raises Elapsed, and repeats while the timer auto-resets and stays enabled. On
 * regaining focus, it hands the unfocused time to each registered resume handler whose timer is
 * running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs PELMEVOTimer heartbeats as coroutines, with at most one running per timer ID.
/// </summary>
public class cs_timer : MonoBehaviour
{
	private void Awake()
	{
		this._LiveTimers = new Dictionary<int, Coroutine>();
		this.ResumeHandlerList = new Dictionary<int, ResumeHandler>();
	}

	public void StartCRTimer(PELMEVOTimer t)
	{
		// Any earlier coroutine for the ID is stopped first, so starting again restarts the wait.
		if (this._LiveTimers.ContainsKey(t.ID))
		{
			Coroutine coroutine = this._LiveTimers[t.ID];
			if (coroutine != null)
			{
				base.StopCoroutine(coroutine);
			}
			this._LiveTimers.Remove(t.ID);
		}
		this._LiveTimers.Add(t.ID, base.StartCoroutine(this.TimerHeartbeat(t)));
	}

	public void StopCRTimer(PELMEVOTimer t)
	{
		if (this._LiveTimers.ContainsKey(t.ID))
		{
			Coroutine coroutine = this._LiveTimers[t.ID];
			if (coroutine != null)
			{
				base.StopCoroutine(coroutine);
			}
			this._LiveTimers.Remove(t.ID);
		}
	}

	private IEnumerator TimerHeartbeat(PELMEVOTimer t)
	{
		do
		{
			// Interval is in milliseconds, so 100 waits 0.1 seconds. Elapsed gets null event args.
			yield return new WaitForSeconds((float)(t.Interval / 1000.0));
			if (t.Elapsed != null)
			{
				t.Elapsed(t, null);
			}
		}
		while (t.AutoReset && t.Enabled);
		// With AutoReset false the timer fires once. A coroutine stopped by StopCRTimer never
		// reaches this line.
		this._LiveTimers.Remove(t.ID);
		yield break;
	}

	private void OnApplicationFocus(bool focus)
	{
		bool flag = !focus;
		if (flag)
		{
			this._pausedTimestamp = DateTime.UtcNow;
		}
		else
		{
			// MinValue means focus was never lost, so there is no gap to report.
			if (this._pausedTimestamp == DateTime.MinValue)
			{
				return;
			}
			foreach (KeyValuePair<int, ResumeHandler> keyValuePair in this.ResumeHandlerList)
			{
				if (this._LiveTimers.ContainsKey(keyValuePair.Key))
				{
					keyValuePair.Value(DateTime.UtcNow.Subtract(this._pausedTimestamp));
				}
			}
		}
	}

	private Dictionary<int, Coroutine> _LiveTimers;

	public Dictionary<int, ResumeHandler> ResumeHandlerList;

	private DateTime _pausedTimestamp = DateTime.MinValue;
}
