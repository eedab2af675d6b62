/*
 * Runs a repeating timer measured in milliseconds, whose ticks come from Unity coroutines run by
 * one shared cs_timer component. That component lives on a GameObject that is created by the first
 * constructor call and kept across scene loads. Setting Enabled or Interval hands the timer to
 * that component, which starts or stops a coroutine keyed by ID and raises Elapsed after each
 * wait. Each instance takes a sequential ID from a static counter, and the same ID keys the resume
 * handler added by SetResumeHandler and removed by Close.
 */
using System;
using System.Timers;
using UnityEngine;

public class PELMEVOTimer
{
	/// <summary>
	/// The defaults give a stopped, auto-resetting timer with a 100 ms interval. IDs count up from
	/// 0 in creation order.
	/// </summary>
	public PELMEVOTimer()
	{
		this.CreateCsTimerInstance();
		this.ResetToDefault();
		this.ID = PELMEVOTimer._sn++;
	}

	public PELMEVOTimer(double interval)
	{
		this.CreateCsTimerInstance();
		this.ResetToDefault();
		this._interval = interval;
		this.ID = PELMEVOTimer._sn++;
	}

	public bool AutoReset
	{
		get
		{
			return this._autoReset;
		}
		set
		{
			this._autoReset = value;
		}
	}

	public double Interval
	{
		get
		{
			return this._interval;
		}
		set
		{
			this._interval = value;
			// Restarts the running coroutine so the new interval counts from now. A stopped timer
			// just keeps the value.
			if (this._enabled && PELMEVOTimer._cs_timer != null)
			{
				PELMEVOTimer._cs_timer.StartCRTimer(this);
			}
		}
	}

	public bool Enabled
	{
		get
		{
			return this._enabled;
		}
		set
		{
			// Setting true while already running also restarts the wait from zero.
			this._enabled = value;
			if (PELMEVOTimer._cs_timer != null)
			{
				if (this._enabled)
				{
					PELMEVOTimer._cs_timer.StartCRTimer(this);
				}
				else
				{
					PELMEVOTimer._cs_timer.StopCRTimer(this);
				}
			}
		}
	}

	public int ID { get; private set; }

	private void CreateCsTimerInstance()
	{
		if (PELMEVOTimer._cs_timer_obj == null)
		{
			PELMEVOTimer._cs_timer_obj = GameObject.Find("cs_timer_instance");
			if (PELMEVOTimer._cs_timer_obj == null)
			{
				PELMEVOTimer._cs_timer_obj = new GameObject();
				PELMEVOTimer._cs_timer_obj.name = "cs_timer_instance";
				PELMEVOTimer._cs_timer = PELMEVOTimer._cs_timer_obj.AddComponent<cs_timer>();
				UnityEngine.Object.DontDestroyOnLoad(PELMEVOTimer._cs_timer_obj);
			}
		}
	}

	private void ResetToDefault()
	{
		this._autoReset = true;
		this._enabled = false;
		this._interval = 100.0;
	}

	/// <summary>
	/// Nothing is registered when the shared component is missing. Dictionary.Add throws if this ID
	/// already has a handler, so register once per timer.
	/// </summary>
	public void SetResumeHandler(ResumeHandler handler)
	{
		if (PELMEVOTimer._cs_timer != null)
		{
			this._resumeHandler = handler;
			PELMEVOTimer._cs_timer.ResumeHandlerList.Add(this.ID, handler);
		}
	}

	/// <summary>
	/// The finaliser runs on the GC thread, so it leaves the Unity component alone: a running
	/// timer's coroutine holds it, so it has stopped before it can be collected, and Close releases
	/// the resume handler on the main thread. _cnt only counts finalised timers for the debug log.
	/// </summary>
	~PELMEVOTimer()
	{
		PELMEVOTimer._cnt++;
		if (GameConfig.DEBUG)
		{
			if (PELMEVOTimer._sn > PELMEVOTimer._cnt)
			{
				Debug.Log("LCVTimer destroyed. " + (PELMEVOTimer._sn - PELMEVOTimer._cnt));
			}
			else if (PELMEVOTimer._sn == PELMEVOTimer._cnt)
			{
				Debug.Log("All LCVTimer destroyed.");
			}
			else
			{
				Debug.LogWarning("No way _cnt > _sn.");
			}
		}
	}

	public void Start()
	{
		this.Enabled = true;
	}

	public void Stop()
	{
		this.Enabled = false;
	}

	public void Close()
	{
		this.Stop();
		// Only removes an entry that this timer registered.
		if (PELMEVOTimer._cs_timer != null && this._resumeHandler != null)
		{
			PELMEVOTimer._cs_timer.ResumeHandlerList.Remove(this.ID);
		}
	}

	private static int _sn;

	private static int _cnt;

	private static GameObject _cs_timer_obj;

	private static cs_timer _cs_timer;

	private ResumeHandler _resumeHandler;

	private bool _autoReset;

	private double _interval;

	private bool _enabled;

	public ElapsedEventHandler Elapsed;
}
