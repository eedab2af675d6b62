/*
 * Holds one avatar frame's id, alive flag and Time, with name, icon, type and order read fresh
 * from the XML config by id on each access. The packet record is an unsigned short id, a lock flag
 * and an unsigned int time. The BaseTimerData hooks pass the id and Time to AvaterDataRegister
 * listeners.
 */
using UnityEngine;
using System;
using TcpNet;

public class AvaterFrameData : BaseTimerData {

	public enum TitleType {
        None = 0,
        New = 1,
        
    }

    public int Id { get; private set; }
    public string Name { get { return cs_xml_data.getInstance.GetStrV2(XmlData.NameId); } }
    public TitleType Title { get {   return (TitleType)XmlData.Type; } }
    public string IconName { get { return XmlData.AdName; } }
    public int SortId {
        // Example: with Order 5, an alive frame sorts as 5 and one that is not alive as 10005.
        get { return IsAlive ? XmlData.Order : 10000 + XmlData.Order; }
    }
    public cs_avater_frame_xml XmlData { get { return cs_xml_data.getInstance.GetAvaterFrameData(Id); } }

    private PELMEVOTimer _timer = null;

    public AvaterFrameData(FlashResponseBase prt) {
        Id = prt.readUnsignedShort();
        // The wire flag marks a locked frame, so true gives IsAlive false.
        IsAlive = !prt.readC_BOOL();
        Time = (int)prt.readUint();
    }
    public AvaterFrameData(int id, bool isLock, int time) {
        Id = id;
        IsAlive = !isLock;
        Time = time;
    }
    
    protected override void V_Start() {
        AvaterDataRegister.Instance.Invoke(RegisterType.Update, Id);
        AvaterDataRegister.Instance.Invoke(RegisterType.InfoTime, Id, Time);
    }
    protected override void V_Dec1Sec() {
        AvaterDataRegister.Instance.Invoke(RegisterType.InfoTime, Id, Time);
    }
    protected override void V_Timeout() {
        AvaterDataRegister.Instance.Invoke(RegisterType.Update, Id);
        AvaterDataRegister.Instance.Invoke(RegisterType.InfoTime, Id, Time);
    }
    /// <summary>
    /// Copies only IsAlive and Time; Id stays as it was.
    /// </summary>
    public void UpdateData(AvaterFrameData data) {
        IsAlive = data.IsAlive;
        Time = data.Time;
    }
}
