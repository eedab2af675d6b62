/*
 * Holds one discount offer: id, alive flag, time, remaining purchases, sort order and a red-point
 * flag. The packet record is an unsigned short id, an alive flag that is not inverted, an unsigned
 * int time and an unsigned short purchase count. SortId is copied from the XML config at
 * construction, so the config must already hold the id. Timer hooks notify
 * DiscountPurchaseRegister, and timeout also clears the red point.
 */
using UnityEngine;
using TcpNet;

public class DiscountPurchaseData : BaseTimerData {

    public int Id { get; private set; }
    public int RemainingBuy { get; private set; }
    public string Name { get { return cs_xml_data.getInstance.GetStrV2(XmlData.NameId); } }
    public string BackgroundName {
        get {
            // Builds "{AdName}_{language suffix}.png" from the config entry and the current
            // language's file name.
            return string.Format("{0}_{1}.png", XmlData.AdName, DefMultiLang.GetFileNameTCU()); }
    }
    public int PayItemId { get { return XmlData.PayitemId; } }
    public int SortId { get; private set; }
    public bool RedPoint { get; private set; }
    public cs_discount_purchase_xml XmlData { get { return cs_xml_data.getInstance.GetDiscountPurchaseData(Id); } }

    public DiscountPurchaseData(int id, bool isAlive, int time, int remainingBuy) {
        Id = id;
        IsAlive = isAlive;
        Time = time;
        RemainingBuy = remainingBuy;
        SortId = XmlData.Order;
        // Every new object starts with the red point on; UpdateData leaves RedPoint and SortId
        // untouched, so a stored offer keeps a cleared point.
        RedPoint = true;
    }
    public DiscountPurchaseData(FlashResponseBase prt) {
        Id = prt.readUnsignedShort();
        IsAlive = prt.readC_BOOL();
        Time = (int)prt.readUint();
        RemainingBuy = prt.readUnsignedShort();
        SortId = XmlData.Order;
        RedPoint = true;
    }

    protected override void V_Start() {
        DiscountPurchaseRegister.Instance.Invoke(RegisterType.Update, Id);
        DiscountPurchaseRegister.Instance.Invoke(RegisterType.InfoTime, Id, Time);
        DiscountPurchaseRegister.Instance.Invoke(RegisterType.ShowRedPoint, Id);
    }
    protected override void V_Dec1Sec() {
        DiscountPurchaseRegister.Instance.Invoke(RegisterType.InfoTime, Id, Time);
    }
    protected override void V_Timeout() {
        ClearRedPoint();
        DiscountPurchaseRegister.Instance.Invoke(RegisterType.Update, Id);
        DiscountPurchaseRegister.Instance.Invoke(RegisterType.InfoTime, Id, Time);
    }
    public void UpdateData(DiscountPurchaseData data) {
        IsAlive = data.IsAlive;
        Time = data.Time;
        RemainingBuy = data.RemainingBuy;
    }
    /// <summary>
    /// Notifies listeners by id and refreshes the side bar's discount entry after the flag changes.
    /// </summary>
    public void ClearRedPoint() {
        RedPoint = false;
        DiscountPurchaseRegister.Instance.Invoke(RegisterType.ShowRedPoint, Id);
        cs_main.getInstance.getSideBarMng.OnUpdateData(Side_Type.DISCOUNT);
    }
}
