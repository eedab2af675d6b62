/*
 * Runs the eight-slot wheel activity. The constructor reads eight prize values from the rule
 * parameters and keeps them in record order and in a shuffled wheel order. open finds where the
 * server's prize sits on the wheel, go sends both lists to the UI, collect tells the UI which slot
 * to stop on, and leave forgets that slot.
 */
using UnityEngine;
using System.Collections;

public class cs_activity_turntable_event : cs_activity_base_event,cs_activity_interface
{
	//	PirateKing要依照數值由小到大排列
	public const int AWARD_NUMBER = 8;
	public static readonly float[] AWARD_BONUS_ANGLE = {23.0f, 67.0f, 111.0f, 156.0f, 201.0f, 246.0f, 291.0f, 337.0f};


	private int[] _award_list = new int[AWARD_NUMBER];
	private int[] _turntable_list = new int[AWARD_NUMBER];
	/// <summary>
	/// Wheel slot of the prize won, or -1 when none has been resolved.
	/// </summary>
	private int _get_award_index = -1;

	public cs_activity_turntable_event(cs_activity_data_xml data) : base(data)
	{
		for(int i = 0; i < AWARD_NUMBER; i++)
		{
			_award_list[i] = data.getRuleParam(i);
			_turntable_list[i] = _award_list[i];
		}
		// Only the copy is shuffled, so the two arrays hold the same values in different orders:
		// _award_list keeps the record's order and _turntable_list gives the wheel layout.
		cs_random.RandomShuffleVectorInt(_turntable_list);
	}
	
	#region content with C2S protocol and wait S2C protocol
	
	public void open(object[] param) // call C2S or S2C protocol and wait S2C or open UI via C2S protocol
	{
		bool cGot = (bool)param[0];
		int dwBonus = (int)param[1];
		ArrayList arrayList;

		if(cGot)
		{
			_get_award_index = -1;
			#region get awarD point

			// The loop has no break, so when a prize value appears more than once the last
			// matching slot wins. For example, wheel order {5,10,5,...} with dwBonus 5 gives index
			// 2.
			for(int i = 0; i < AWARD_NUMBER;i++)
			{
				if(_turntable_list[i] == dwBonus)
				{
					_get_award_index = i;
				}
			}
            
			if(_get_award_index == -1) 
			{
                Debug.LogError("沒有找到獎勵!!");
                // Falls back to slot 0 so that collect after a win still sends a valid slot.
                _get_award_index = 0;
			}
			#endregion

		}else
		{
			// Without a server prize, the UI is sent the fake-reward notification before the
			// open-page notification.
			arrayList = new ArrayList();
			arrayList.Add(DefActivityID.ACTIVITY_TURNTABLE);
			ActivitySubject.Instance.SubjectNotify(DefActivityNotify.COLLECT_EVENT_REWARD_FOR_FAKE, arrayList);
		}

		ActivitySubject subject = ActivitySubject.Instance;
		int notify = DefActivityNotify.ACTIVITY_OPEN_UI;
		arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_TURNTABLE);
		arrayList.Add(getPage1DownloadName());
		arrayList.Add(getPage2DownloadName());
		subject.SubjectNotify(notify, arrayList);

	}
	
	public void go(object[] param) // open other UI event
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_TURNTABLE);
		arrayList.Add(_award_list);
		arrayList.Add(_turntable_list);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.COLLECT_EVENT_REWARD, arrayList);
	}
	
	public void collect(object[] param)
	{
		// 跑停指定格的一定要接收直接告知要停在哪一格，讓DLL 透過_StopIndex告訴他，所以紀錄GET拿哪一個獎 文案要知道 GET哪一個獎。
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_TURNTABLE);
		arrayList.Add(_get_award_index);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.COLLECT_COMPLETE_ACTIVITY_SPIN, arrayList);
	}
	
	public void collectComplete(object[] param) // call C2S or S2C protocol and wait S2C or check UI via C2S protocol
	{
		ArrayList arrayList;
		// A first value of 1 passes the prize amount in param[1] to the UI. Any other value only
		// signals that no prize is shown.
		if((int)param[0] == 1)
		{
			// 一般的轉盤 原生控制什麼時候要彈文案以及文案怎麼讀
			arrayList = new ArrayList();
			arrayList.Add(DefActivityID.ACTIVITY_TURNTABLE);
			arrayList.Add((int)param[1]);
			ActivitySubject.Instance.SubjectNotify(DefActivityNotify.ACTIVITY_SHOW_PRIZE_AVAILABLE, arrayList);
		}else
		{
			// 最後一個 一定要傳一樣的值, 讓dll知道什麼時候Check,原生無法顯示任何東西
			arrayList = new ArrayList();
			arrayList.Add(DefActivityID.ACTIVITY_TURNTABLE);
			ActivitySubject.Instance.SubjectNotify(DefActivityNotify.ACTIVITY_SHOW_PRIZE_UNAVAILABLE, arrayList);
		}
	}
	
	public void leave() // close UI and clear data
	{
		_get_award_index = -1;
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_TURNTABLE);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.CLOSE_ACTIVITY, arrayList);
	}
	
	#endregion
	
	#region content only with C2S protocol
	
	public void updateData(object[] param)
	{
		
	}
	
	public void check() // check when clicking button
	{
		
	}
	
	#endregion
}
