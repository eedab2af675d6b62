using UnityEngine;
using System.Collections;

/// <summary>
/// Same as cs_activity_week_icons_event, but go does nothing and Progress matches on game id
/// instead of slot.
/// </summary>
public class cs_activity_weekly_icon_event : cs_activity_base_event,cs_activity_interface
{
	private int _game_id;
	private bool _openUI ;
	private int _remainSec ;
	private int []_accuID;
	private int []_curCount;
	private int []_maxCount;
	private int []_getReward;
	private int _slot_id = -1;

	public cs_activity_weekly_icon_event(cs_activity_data_xml data) : base(data)
	{
		_game_id = data.getRuleParam(0);
		if(_game_id == DefGameType.NU || _game_id == DefGameType.IG_MARIO_ADVENTURE||
		   _game_id == DefGameType.NSS || _game_id == DefGameType.PIRATE_KING)
		{
			_slot_id = data.getRuleParam(1);
		}
	}

	
	#region content with C2S protocol and wait S2C protocol
	
	public void open(object[] param) // call C2S or S2C protocol and wait S2C or open UI via C2S protocol
	{
			_openUI =(bool)param[0];
			_remainSec = (int)param[1];
			int cCount = (int)param[2];
			_accuID = (int[])param[3];
			_curCount = (int[])param[4];
			_maxCount = (int[])param[5];
			_getReward = (int[])param[6];
		if(_openUI)
		{
			_openUI = false;
			ArrayList arrayList = new ArrayList();
			arrayList.Add(DefActivityID.ACTIVITY_WEEKLY_ICON);
			arrayList.Add(getPage1DownloadName());
			arrayList.Add(_game_id);
			arrayList.Add(_slot_id);
			arrayList.Add(_remainSec);
			arrayList.Add(cCount);
			for(int i = 0; i < cCount; i++)
			{
				arrayList.Add(_accuID[i]);
				arrayList.Add(_curCount[i]);
				arrayList.Add(_maxCount[i]);
				arrayList.Add(_getReward[i]);
			}
            ActivitySubject.Instance.SubjectNotify(DefActivityNotify.ACTIVITY_OPEN_UI, arrayList);
        }
    }
	
	public void go(object[] param) // open other UI event
	{
		
	}
	
	public void collect(object[] param) // call C2S or S2C protocol and wait S2C or check UI via C2S protocol
	{
		
	}
	
	public void collectComplete(object[] param) // call C2S or S2C protocol and wait S2C or check UI via C2S protocol
	{
		int type = (int)param[0];
		int bonus = (int)param[1];

		ArrayList arrayList;
		arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_WEEKLY_ICON);
		arrayList.Add(type);
		arrayList.Add(bonus);
		ActivitySubject.Instance.SubjectNotify(DefActivityNotify.COLLECT_COMPLETE_ACTIVITY_RESULT, arrayList);
	}
	
	public void leave() // close UI and clear data
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(DefActivityID.ACTIVITY_WEEKLY_ICON);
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

	/// <summary>
	/// This matches args[0] against the game id. The join still uses _slot_id, which may be -1.
	/// </summary>
	public void Progress(ArrayList args)
	{
		int gameID = (int)args[0];
		if( _game_id == gameID && (bool)args[2] == true)
		{
			GMethod.tryJoinGameAreaActivity(_game_id, _slot_id);
		}
	}

	#endregion

}
