/// <summary>
/// Monthly-card activity: the panel is built at construction, and Show asks the in-app purchase
/// object for the monthly-card payment only when checkPaymentSupport(true) reports payment is
/// possible; otherwise nothing happens.
/// </summary>
public class MonthlyCardEvent : ActivityEventBase
{
    public MonthlyCardEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_activity_monthlycard();
        _nguiContent.create(DefNguiNameID.ACTIVITY_MONTYLY_CARD, true);
    }

    public override void Show()
    {
        // 檢查是否可要求內購付款
        bool isCanBuy = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
        if (!isCanBuy)
        {
            return;
        }
        cs_main.getInstance.getCsIAP.requestMonthlyCardPayment(true);
    }

    public override void Hide()
    {
    }
    public override void FixedUpdate()
    {
    }
}
