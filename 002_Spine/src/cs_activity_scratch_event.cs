/*
 * Runs the scratch activity. Rule parameters give the game, slot and start time, and the server
 * data passed to open holds the remaining time and per-task progress arrays. open shows the UI
 * only when the server flag says so. updateData raises the flag again once a task reaches its
 * maximum, and check then sends one client action. go downloads the slot, and Progress joins the
 * game when it reports that slot with a true flag.
 */
using UnityEngine;
using System.Collections;

public class cs_activity_scratch_event : cs_activity_base_event,cs_activity_interface
{
	/// <summary>
	/// Positions of these values among the record's rule parameters.
	/// </summary>
	public const int GAME_ID_INDEX		 = 0;
	public const int SLOT_ID_INDEX		 = 1;
	public const int START_HOUR_INDEX	 = 2;
	public const int START_MINUTE_INDEX  = 3;
	private int _activity_game_id;
	private int _activity_slot_id;
	private int _activity_start_hour;
	private int _activity_start_minute;
    

    public cs_activity_scratch_event(cs_activity_data_xml data) : base(data)
	{
		_activity_game_id = data.getRuleParam(GAME_ID_INDEX);
		_activity_slot_id = data.getRuleParam(SLOT_ID_INDEX);
		_activity_start_hour = data.getRuleParam(START_HOUR_INDEX);
		_activity_start_minute = data.getRuleParam(START_MINUTE_INDEX);
	}

	#region content with C2S protocol and wait S2C protocol

	bool cOpenUI;
	int dwRemainSec;
	int[] wAccuCount;
	int[] wMaxAccuCount;
	int[] cIsGotReward;

	public void open(object[] param) // call C2S or S2C protocol and wait S2C or open UI via C2S protocol
	{
		// param[2] and param[3] are not read here. Slots 4 to 6 hold the counts, maxima and reward
		// flags that updateData later uses.
		cOpenUI = (bool)param[0];
		dwRemainSec = (int)param[1];
		wAccuCount = (int[])param[4];
		wMaxAccuCount = (int[])param[5];
		cIsGotReward = (int[])param[6];
		if(cOpenUI)
		{
			// Cleared before notifying, so a later check sends nothing until updateData sets the
			// flag again.
			cOpenUI = false;
			ActivitySubject subject = ActivitySubject.Instance;
			int notify = DefActivityNotify.ACTIVITY_OPEN_UI;
			ArrayList arrayList = new ArrayList();
			arrayList.Add(DefActivityID.ACTIVITY_SCRATCH);
			arrayList.Add(getPage1DownloadName());
            arrayList.Add(getPage2DownloadName());
            arrayList.Add(getPage3DownloadName());
			arrayList.Add(dwRemainSec);
			arrayList.Add(wAccuCount);
			arrayList.Add(wMaxAccuCount);
			arrayList.Add(cIsGotReward);
			arrayList.Add(_activity_start_hour);
			arrayList.Add(_activity_start_minute);
			subject.SubjectNotify(notify, arrayList);
		}
	}
	
	public void go(object[] param) // open other UI event
	{
		cs_main.getInstance.getCsAM.addDownloadFromWeb(_activity_slot_id);
	}

	public void collect(object[] param)
	{
		Debug.Log(param);
		Debug.Log((int)param[0]+" "+(double[])param[1]);
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_SCRATCH);
		arrayList.Add((int)param[0]);
		arrayList.Add((double[])param[1]);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.COLLECT_EVENT_REWARD, arrayList);
	}

	public void collectComplete(object[] param)
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_SCRATCH);
		arrayList.Add((int)param[0]);
		arrayList.Add((int)param[1]);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.COLLECT_COMPLETE_ACTIVITY_SPIN, arrayList);
	}

	public void leave()
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_SCRATCH);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.CLOSE_ACTIVITY, arrayList);
	}

	#endregion
	
	#region content only with C2S protocol
	
	public void updateData(object[] param)
	{
		// The index is 1-based. With index 2 and param[2] equal to 5, wAccuCount[1] becomes 5, and
		// if wMaxAccuCount[1] is also 5 the flag is set. open must have run first so that the
		// arrays exist.
		int index = (int)param[0];
		int curAccuCount = (int)param[2];
		wAccuCount[index-1] = curAccuCount;
		if(wAccuCount[index-1] == wMaxAccuCount[index-1]) cOpenUI = true;
	}
	
	public void check() // check when clicking button
	{
		if(cOpenUI)
		{
			cOpenUI = false;
            cs_net_sender.getInstance.sendClientAction((uint)DefCmdAction.CLIENT_ACTION_SCRATCH_ACTIVITY_WEEKLY_CARD, 0, 0);
		}
	}

	public void Progress(ArrayList args)
	{
        Debug.Log("Progress");
		// Only the slot this activity points to, with a true flag in args[2], triggers the join;
		// args[1] is not read.
		if(_activity_slot_id == (int)args[0] && (bool)args[2] == true)
		{
			GMethod.tryJoinGameAreaActivity(_activity_game_id, _activity_slot_id);
		}
	}
	
	#endregion
}
