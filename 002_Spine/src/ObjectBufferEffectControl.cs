using UnityEngine;

/// <summary>
/// Badge of an active buff (the experience buff) under a point of the top bar or the profile; it
/// shows the buff's icon and, where wanted, counts its time down with the buffer ticks.
/// </summary>
public class ObjectBufferEffectControl : UIBaseObjectControl
{
    ObjectBufferEffect _objBuffer;
    BaseBuffer _data;
    bool _showTimer = true;

    public ObjectBufferEffectControl(GameObject parent)
        : base(parent)
    {
    }

    protected override string PrefabName
    {
        get { return "share/Buffer/ObjectBufferEffect"; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        _objBuffer = (ObjectBufferEffect)_uiObj;
        _uiObj.AddEvent(BufferRegister.Instance, RegisterType.InfoTime, OnInfoTime);
    }

    public void SetData(BaseBuffer data)
    {
        _data = data;
        _objBuffer.SpriteIcon.spriteName = string.Format("buffer_{0}", (int)data.BufferType);
        ShowTime(data.Time);
    }

    public void ShowTimer()
    {
        _showTimer = true;
        _objBuffer.LabelTime.gameObject.SetActive(true);
    }

    public void HideTimer()
    {
        _showTimer = false;
        _objBuffer.LabelTime.gameObject.SetActive(false);
    }

    /// <summary>Buffer ticks carry the buff type and its seconds left.</summary>
    private void OnInfoTime(object[] args)
    {
        if (_data != null && (BufferType)args[0] == _data.BufferType)
            ShowTime((int)args[1]);
    }

    private void ShowTime(int sec)
    {
        if (_showTimer)
            _objBuffer.LabelTime.text = GMethod.getTimeFromSec(sec);
    }
}
