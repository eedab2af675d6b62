/// <summary>
/// Accumulated-payment activity: Show requests ACCUMULATE_PAYMENT with argument 1 and publishes
/// CommonSubject event 1051, while Hide publishes 1052. FixedUpdate forwards ticks to the panel,
/// and its cast assumes the panel built in the constructor.
/// </summary>
public class PayAccumulateEvent : ActivityEventBase
{
    

    public PayAccumulateEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_activity_money_rebound();
        _nguiContent.create(DefNguiNameID.ACTIVITY_MONEY_REBOUND, true);
    }

    public override void Show()
    {
        cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.ACCUMULATE_PAYMENT, 1);
        CommonSubject.Instance.SubjectNotify(1051, null);

    }

    public override void Hide()
    {
        CommonSubject.Instance.SubjectNotify(1052);
    }

    public override void FixedUpdate()
    {
        ((cs_ngui_activity_money_rebound)_nguiContent).FixedUpdate();
    }

}
