/*
 * Keeps at most one running activity and forwards lobby actions to it. addActivity picks a handler
 * class by interface number and stores it along with its record, id and icon. The open, go,
 * collect, collectComplete, close, updateData and check calls all pass through to that handler and
 * do nothing while none is set. Progress is forwarded only for the scratch and weekly icon
 * handlers.
 */
using UnityEngine;
using System.Collections;

public class cs_activity_manager 
{
	// 0: turntable, 1: poke, 2: scratch, 3: timeoffer event,4:weeklycard,5:coinbank_limit
	public const int INTERFACE_TURNTABLE = 0;
	public const int INTERFACE_POKE = 1;
	public const int INTERFACE_SCRATCH = 2;
	public const int INTERFACE_TIMED_OFFER = 3;
	public const int INTERFACE_WEEKLY_ICON = 4;
	public const int INTERFACE_COINBANK_LIM = 5;
	public const int INTERFACE_NUM_MAX = 6;

	//  activity event state
	public const int ACTIVITY_STATE_OFF = 0;
	public const int ACTIVITY_STATE_ON = 1;

	public const string ATLAS_NAME_SCRATCH = "_scratch_";
	public const string ATLAS_NAME_WEEKLY_ICON = "_weekicon_";

	/// <summary>
	/// Current handler. Null means there is no activity, and isActivityTime then reports false.
	/// </summary>
	cs_activity_interface _iActivityManager = null;
	cs_activity_data_xml _activityData = null;
	int activityID = 0;
	string lobbyIcon = string.Empty;

	public cs_activity_manager(){}

	public cs_activity_data_xml GetActiviteData
	{
		get{ return _activityData;}
	}

	public int GetActiviteID
	{
		get{ return activityID;}
	}

	public string GetActiviteIcon
	{
		get{ return lobbyIcon;}
	}

	/// <summary>
	/// Clears the handler, record and id so that every forwarding call becomes a no-op. The lobby
	/// icon keeps its last value.
	/// </summary>
	public void init()
	{
		_iActivityManager = null;
		_activityData = null;
		activityID = 0;
	}
	
	/// <summary>
	/// An activity whose state is ACTIVITY_STATE_OFF is ignored and the earlier one stays.
	/// Otherwise this replaces whatever was stored, since there is only one slot.
	/// </summary>
	public void addActivity(int id,cs_activity_data_xml data)
	{
		if( data.getState == ACTIVITY_STATE_OFF) return;
		activityID = id;
		_activityData = data;
		switch(id)
		{
		case INTERFACE_TURNTABLE:
			_iActivityManager = new cs_activity_turntable_event(data);
			break;
		case INTERFACE_POKE:
			_iActivityManager = new cs_activity_poke_event(data);
			break;
		case INTERFACE_SCRATCH:
			_iActivityManager = new cs_activity_scratch_event(data);
			break;
		case INTERFACE_TIMED_OFFER:
			_iActivityManager = new cs_activity_timed_offer_event(data);
			break;
		case INTERFACE_WEEKLY_ICON:
			_iActivityManager = new cs_activity_week_icons_event(data);
			break;
		case INTERFACE_COINBANK_LIM:
			_iActivityManager = new cs_activity_coinbank_limit_event(data);
			break;
		}

		lobbyIcon = data.getLobbyIcon;
	}

	public bool isActivityTime()
	{
		if( _iActivityManager == null ) return false;
		return true;
	}

	/// <summary>
	/// param defaults to null, but handlers that index into it, such as the scratch handler's open,
	/// need a filled array.
	/// </summary>
	public void openActivity(object[] param = null)
	{
		if(_iActivityManager != null)
		{
			_iActivityManager.open(param);
		}
	}

	public void goActivity(object[] param = null)
	{
		if(_iActivityManager != null)
		{
			_iActivityManager.go(param);
		}
	}

	public void collectActivity(object[] param = null)
	{
		if(_iActivityManager != null)
		{
			_iActivityManager.collect(param);
		}
	}

	public void collectCompleteActivity(object[] param = null)
	{
		if(_iActivityManager != null)
		{
			_iActivityManager.collectComplete(param);
		}
	}

	public void closeActivity()
	{
		if(_iActivityManager != null)
		{
			_iActivityManager.leave();
		}
	}

	public void updateData(object[] param = null)
	{
		if(_iActivityManager != null)
		{
			_iActivityManager.updateData(param);
		}
	}

	public void check()
	{
		if(_iActivityManager != null)
		{
			_iActivityManager.check();
		}
	}

	/// <summary>
	/// Casts by id. Id 2 holds a cs_activity_scratch_event and id 4 holds a
	/// cs_activity_week_icons_event, both created in addActivity, so each cast matches. All other
	/// ids ignore the call.
	/// </summary>
	public void Progress(ArrayList args)
	{
		if(activityID == 0 )
		{
		}
		else if(activityID == 1)
		{
		}
		else if(activityID == 2)
		{
			if(_iActivityManager != null)
			{
				(_iActivityManager as cs_activity_scratch_event).Progress(args);
			}
		}
		else if(activityID == 3 )
		{
		}
		else if(activityID == 4)
		{
			if(_iActivityManager != null)
			{
				(_iActivityManager as cs_activity_week_icons_event).Progress(args);
			}
		}
	}

	public void DownloadFailed()
	{ 

	}



}
