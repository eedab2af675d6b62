/*
 * Big-winner activity popup. The constructor reads game id, slot id, start hour and start minute
 * from XML params 1 to 4 and looks up the slot's bet id. Show reports the open, then sends page
 * images, remaining seconds, accumulation arrays and start time to ActivitySubject. The other
 * public methods relay button actions as notifications or server actions, and Progress joins the
 * game-area activity when the matching slot reports true.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 大贏家活動
/// </summary>
public class BigWinCollectEvent : ActivityEventBase
{
	public const int GAME_ID_INDEX = 0;
	public const int SLOT_ID_INDEX = 1;
	public const int START_HOUR_INDEX = 2;
	public const int START_MINUTE_INDEX = 3;
	
	private int _activity_game_id;
	private int _activity_slot_id;
	private int _activity_start_hour;
	private int _activity_start_minute;
	
	private int _activityBetID;
	
	/// <summary>
	/// These copy ActivityData's values on each Show, so they stay unset until the first Show.
	/// </summary>
	private int 	dwRemainSec = 0;
	private int[]  	wAccuCount;
  	private int [] 	wMaxAccuCount;
    private int [] 	cIsGotReward;
    
	private cs_main _main;
	
	//活動參數, slotid, gameid, 活動開始時間
	private object[] _param;
	
    public BigWinCollectEvent(int nId) : base(nId)
	{
		// Unlike the base class, this reads eventData fields without a null check.
		this._nguiContent = new cs_ngui_activity( true );
		this._nguiContent.create(DefNguiNameID.ACTIVITY, true);
		this._activity_game_id = this.eventData.getParam1;
		this._activity_slot_id = this.eventData.getParam2;
		this._activity_start_hour = this.eventData.getParam3;
		this._activity_start_minute = this.eventData.getParam4;
		this._activityBetID = cs_xml_data.getInstance.getBetID(this._activity_slot_id);
		this._main = cs_main.getInstance;
	}
	
	public override void Show()
	{
		cs_net_sender.getInstance.sendClientAction((uint)CAction.POP_BIGGER_WIN_COLLECT, 0, (int)ActivityMessageLevel.INFO);

        // The arrays are shared references, not copies, so updateData changes ActivityData's
        // arrays too.
        this.dwRemainSec = ActivityData.dwRemainSec;
		this.wAccuCount = ActivityData.wAccuCount;
		this.wMaxAccuCount = ActivityData.wMaxAccuCount;
		this.cIsGotReward = ActivityData.cIsGotReward;
		
        // Receivers read the list by position: a leading 1, the three page names, remaining
        // seconds, the three arrays, then the start hour and minute.
        ActivitySubject.Instance.SubjectNotify((int)UpdateResourceMsg.BIGWIN_COLLECT, new ArrayList() {1 , GetPage1DownloadName(), 
		GetPage2DownloadName(), GetPage3DownloadName(), dwRemainSec, wAccuCount, wMaxAccuCount, cIsGotReward, _activity_start_hour, _activity_start_minute});

		
	}

    public override void Hide()
    {
    }

    public override void FixedUpdate()
    {
    }
	
	public void go()
	{
		this._main.CheckSceneAndChangeScene(this._activityBetID, 0);	
	}
	
	/// <summary>
	/// 點兌換按鈕後, 發送兌換贈禮金額訊息
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void collect(object[] param)
	{
        // param[0] must be an int and param[1] a double array; other types throw
        // InvalidCastException at the casts below.
        UnityEngine.Debug.Log(param);
        UnityEngine.Debug.Log(param[0] + " " + param[1]);
		ArrayList messageParamList;
		messageParamList = new ArrayList { 1, (int)param[0], (double[]) param[1] };
        ActivitySubject.Instance.SubjectNotify((int)UpdateResourceMsg.COLLECT_BONUS, messageParamList);
	}
	
	public void collectComplete(object[] param)
	{
		ArrayList messageParamList;
		messageParamList = new ArrayList { 1, (int)param[0], (int)param[1] };
        ActivitySubject.Instance.SubjectNotify((int)UpdateResourceMsg.COLLECT_COMPLETE, messageParamList);
	}
	
	public void leave()
	{
        ArrayList messageParamList;
        messageParamList = new ArrayList { 1};
        ActivitySubject.Instance.SubjectNotify((int)UpdateResourceMsg.ACTIVITY_LEAVE, messageParamList);
	}
	
	public void updateData(object[] param)
	{
		// param[0] is a 1-based entry number, so 1 writes wAccuCount[0]; param[1] is not read.
		// Show must have run first, or wAccuCount is null.
		int index = (int)param[0];
		int val = (int) param[2];
        this.wAccuCount[index-1] = val;
    }
	
	public void check(){
		//發送訊息詢問活動資訊
		cs_net_sender.getInstance.sendClientAction((uint)CAction.POP_BIGGER_WIN_COLLECT, 0, (int)ActivityMessageLevel.Query);
	}
	
	/// <summary>
	/// 移動遊戲中任務進度條, 夾在這的原因是因為這個是接到遊戲大廳其他機碼的關係
	/// </summary>
	/// <param name="args">Parameter.</param>
	public void Progress(ArrayList args)
	{
		
		Debug.Log("Progress");
		// args[0] is compared with the slot id and args[2] must be a true bool; args[1] is
		// ignored.
		if (this._activity_slot_id == (int)args[0] && (bool) args[2])
		{
			GMethod.tryJoinGameAreaActivity(this._activity_game_id, this._activity_slot_id);
		}
	}
}
