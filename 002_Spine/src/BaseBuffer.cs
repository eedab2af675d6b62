/*
 * Base for timed buffs, each identified by one BufferType that a subclass must supply. The timer
 * hooks report that type and Time to BufferRegister listeners. ExpBuffer reads its time from a
 * packet or a value and counts as alive only when the time is above zero, so 0 gives a buff that
 * is not alive.
 */
using UnityEngine;
using System;
using TcpNet;

public abstract class BaseBuffer : BaseTimerData {
    public virtual BufferType BufferType {
        get {
            // Any subclass without an override throws here as soon as AddData or a timer hook
            // reads the type.
            throw new System.NotSupportedException("BufferType必須被override");
        }
    }

    protected BaseBuffer() {
    }
    public void UpdateData(BaseBuffer data) {
        IsAlive = data.IsAlive;
        Time = data.Time;
    }
    protected override void V_Start() {
        BufferRegister.Instance.Invoke(RegisterType.Update, BufferType);
        BufferRegister.Instance.Invoke(RegisterType.InfoTime, BufferType, Time);
    }
    protected override void V_Dec1Sec() {
        BufferRegister.Instance.Invoke(RegisterType.InfoTime, BufferType, Time);
    }
    protected override void V_Timeout() {
        BufferRegister.Instance.Invoke(RegisterType.Update, BufferType);
        BufferRegister.Instance.Invoke(RegisterType.InfoTime, BufferType, Time);
    }
}

//經驗Buffer
public class ExpBuffer : BaseBuffer {
    public override BufferType BufferType { get { return global::BufferType.Exp; } }
    public ExpBuffer(int time) {
        Time = time;
        IsAlive = Time > 0;
    }
    public ExpBuffer(FlashResponseBase prt) {
        Time = (int)prt.readUint();
        IsAlive = Time > 0;
    }
}
