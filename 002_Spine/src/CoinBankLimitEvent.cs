/*
 * Limited-time coin bank event. Show asks the server for coin bank data and notifies
 * ActivitySubject with the coin bank interface id and the first page image. Hide and
 * collectComplete send close and complete notices tagged with the same id, and FixedUpdate
 * refreshes the content's countdown.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 限時撲滿活動, WEB促銷活動
/// </summary>
public class CoinbankLimitEvent : ActivityEventBase
{
    public CoinbankLimitEvent(int nId) : base(nId)
	{
		this._nguiContent = new cs_ngui_activity_coinbank_limit( true );
		this._nguiContent.create(DefNguiNameID.ACTIVITY_COINBANK_LIMIT, true);
	}
	
	public override void Show()
	{
		cs_net_sender.getInstance.sendGetCoinbankData();
		
		if( GameConfig.DEBUG )
			Debug.Log("cs_activity_coinbank_limit_event open");

        // The interface id is the first item so receivers can tell this popup's messages apart.
        ActivitySubject.Instance.SubjectNotify((int)UpdateResourceMsg.COINBANK_LIMIT, new ArrayList() {ActivityManager.INTERFACE_COINBANK_LIM, GetPage1DownloadName()});
	}

    public override void Hide()
    {
        ArrayList messageParamList;
        messageParamList = new ArrayList { ActivityManager.INTERFACE_COINBANK_LIM };
        ActivitySubject.Instance.SubjectNotify((int)UpdateResourceMsg.CLOSE_COINBANK_LIMIT, messageParamList);
    }

	public override void FixedUpdate()
	{
		((cs_ngui_activity_coinbank_limit)_nguiContent).UpdateTime();
	}
	
    //倒數時間結束, 玩家"沒有"切換場景的處理動作
    public void collectComplete()
    {
        // Sends the same interface id as Show and Hide.
        ArrayList messageParamList;
        messageParamList = new ArrayList { ActivityManager.INTERFACE_COINBANK_LIM };
        ActivitySubject.Instance.SubjectNotify((int)UpdateResourceMsg.COINBANK_LIMIT_COMPLETE, messageParamList);
	}
	
	public void Progress(ArrayList args)
	{
		
	}
}
