/*
 * Level-bank activity: the panel is created under the shared ACTIVITY name, and Show sends the
 * level-bank info request only when in-app payment is available.
 */
using UnityEngine;

public class LevelBankEvent : ActivityEventBase
{
    public LevelBankEvent(int nId)
        : base(nId)
    {
        _nguiContent = new cs_ngui_levelbank();
        _nguiContent.create(DefNguiNameID.ACTIVITY, true);
    }

    public override void Show()
    {
        // 檢查是否可要求內購付款
        bool isCanBuy = cs_main.getInstance.getCsIAP.checkPaymentSupport(true);
        // When payment is unsupported, Show returns without sending any request, so the panel gets
        // no data.
        if (!isCanBuy)
        {
            return;
        }

        int nowPrice = 1;

        cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.ReqLevelBankAllInfo, nowPrice, 0);
    }

    public override void Hide()
    {
    }

    public override void FixedUpdate()
	{
	}

}
