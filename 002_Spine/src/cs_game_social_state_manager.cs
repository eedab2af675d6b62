/*
 * Owns the current social state and drives it. changeState only records a pending id. The next
 * onUpdate leaves the old state, builds the new one through createState, and enters it before
 * updating it. The switch is therefore deferred to the start of an update, never made in the
 * middle of the current state's onUpdate.
 */
using UnityEngine;

public class cs_game_social_state_manager : cs_game_social_state_base
{
	public const int GS_STATE_NONE 						= 0;
	public const int GS_STATE_CHECK_GAME_FRIEND_ROSTER 	= 1;
	public const int GS_STATE_CHECK_GAME_FRIEND_SHARE	= 2;

	public const int GS_STATE_CHECK_GAME_SOCIAL_NETWORK	= 3;
	public const int GS_STATE_SYNC_SN_FRIENDS			= 4;

	public const int GS_STATE_AVALIABLE				    = 5;
	/// <summary>
	/// Number of state ids; changeState uses it as the exclusive upper bound.
	/// </summary>
	public const int GS_STATE_NUM						= 6;

	private cs_game_social_state_base _cur_state;
	private int _cur_state_type;
	private int _next_state_type;
	private bool _need_change_state;



	/// <summary>
	/// Initializes a new instance of the <see cref="cs_game_social_state_manager"/> class.
	/// </summary>
	/// <param name="game_social">Game social.</param>
	public cs_game_social_state_manager (cs_game_social game_social)
		: base( game_social )
	{
		_need_change_state = false;
		_cur_state = null;
		_cur_state_type = GS_STATE_NONE;
		_next_state_type = GS_STATE_NONE;
	}


	public override void onEnter()
	{
	}

	public override void onLeave()
	{
	}

	public override void onUpdate()
	{
		// Switching before updating means a state that was just entered gets its first onUpdate in
		// this same call.
		tryDoChangeState ();

		if (_cur_state != null) {
			_cur_state.onUpdate ();		
		}

	}
	public void tryDoChangeState(){
		if (_need_change_state == false) {
			return;
		}

		//先將現在的 state 停掉.
		if (_cur_state != null) {
			_cur_state.onLeave ();
			_cur_state = null;
			_cur_state_type = GS_STATE_NONE;
		}

		cs_game_social_state_base new_state = createState (_next_state_type);
		// An id with no state class, such as GS_STATE_NONE, leaves no current state, because the
		// old one has already been left.
		if (new_state != null) {
			_cur_state = new_state;
			_cur_state_type = _next_state_type;
			//新的開始
			_cur_state.onEnter ();
		}

		_need_change_state = false;
	}

	public void changeState( int state_type ){
		// Ids out of range are ignored. A second call before the next update replaces the pending
		// id from the first.
		if (state_type < GS_STATE_NONE || state_type >= GS_STATE_NUM) {
			return;
		}

		_next_state_type = state_type;
		_need_change_state = true;
	}

	public int getCurrentStateType(){
		return _cur_state_type;
	}


	public cs_game_social_state_base createState( int state_type ){
		switch (state_type) {
		case GS_STATE_CHECK_GAME_FRIEND_ROSTER:
			return new cs_game_social_state_check_GFRoster( _game_social );
		case GS_STATE_CHECK_GAME_SOCIAL_NETWORK:
			return new cs_game_social_state_check_SNetwork( _game_social );
		case GS_STATE_CHECK_GAME_FRIEND_SHARE:
			return new cs_game_social_state_check_GFShare ( _game_social );
		case GS_STATE_SYNC_SN_FRIENDS:
			return new cs_game_social_state_SSFriends ( _game_social );
		case GS_STATE_AVALIABLE:
			return new cs_game_social_state_avaliable( _game_social );
		default:
			Debug.LogError ("Null stata "+state_type);
			return null;
		}
	}

}
