/// <summary>
/// 每日儲滿項目
/// </summary>
public class DailyBankEvent : ActivityEventBase
{
		
    public DailyBankEvent(int nId) : base(nId)
	{
		this._nguiContent = new cs_ngui_dailybank( );
        // Uses the same NGUI name id as BigWinCollectEvent.
        _nguiContent.create(DefNguiNameID.ACTIVITY, true);
	}
	
	public override void Show()
	{
		// Show stops without contacting the server when the payment check fails; otherwise it
		// sends the daily bankroll action with action 0.
		bool isPaymentSupport = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
		if (isPaymentSupport == false)
		{
			return;
		}
        
		int nAction = 0;
		
		cs_net_sender.getInstance.sendClientAction((uint)CAction.POP_DAILY_BANKROLL, nAction, 0);
	}
    public override void Hide()
    {
    }

    public override void FixedUpdate()
    {
	    ((cs_ngui_dailybank)_nguiContent).FixedUpdate();	
    }
}
