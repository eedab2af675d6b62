/*
 * Runs a countdown in whole seconds and passes each tick and the final timeout to subclass hooks.
 * A subclass sets IsAlive and Time and then calls Start. Each elapsed second lowers Time by one,
 * restarts the one-second interval and calls V_Dec1Sec. When Time reaches zero, the timer stops,
 * IsAlive is cleared and V_Timeout runs.
 */
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;

public class BaseTimerData
{
    PELMEVOTimer _timer;

    public BaseTimerData()
    {
    }

    public bool IsAlive
    {
        get; protected set;
    }

    public int Time
    {
        get; protected set;
    }

    public void Start()
    {
        StopTimer();

        // With a dead timer or no time left, V_Start still runs but no tick is scheduled.
        if (IsAlive && Time > 0)
        { StartTimer(); }

        V_Start();

    }

    /// <summary>
    /// 關掉 Timer，不動任何參數
    /// </summary>
    public void Stop()
    {
        StopTimer();
    }


    private void OnDecSec(System.Object source, ElapsedEventArgs e)
    {
        Time--;

        if (Time > 0)
        {
            _timer.Stop();
            _timer.Interval = 1000;
            _timer.Start();

            V_Dec1Sec();
        }
        else
        {
            _timer.Stop();
            // Time is set back to zero so a tick arriving from a non-positive count never leaves
            // it negative.
            Time = 0;
            IsAlive = false;

            V_Timeout();
        }
    }

    private void StartTimer()
    {
        if (_timer == null)
        {
            _timer = new PELMEVOTimer();
            _timer.Elapsed += OnDecSec;
            _timer.Enabled = true;
        }

        _timer.Stop();
        _timer.Interval = 1000;
        _timer.Start();
    }

    private void StopTimer()
    {
        if (_timer != null)
        {
            _timer.Stop();
        }
    }

    protected virtual void V_Start()
    {

    }
    protected virtual void V_Dec1Sec()
    {

    }
    protected virtual void V_Timeout()
    {

    }
    ~BaseTimerData()
    {

    }

}
