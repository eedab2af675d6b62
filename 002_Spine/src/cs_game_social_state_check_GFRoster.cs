/*
 * Waits for the friend roster and counts each onUpdate that fails the check. Either way it moves
 * on to the friend-share check, logging success or timeout.
 */
using UnityEngine;

public class cs_game_social_state_check_GFRoster : cs_game_social_state_base
{

	private const string ENTER_STATE_MSG	= "Initializing game friends ...";
	private const int CHECK_FRAME			= 1;		//幾幀檢查一次
	private const int TIMEOUT_FRAME			= 300;		//timeout 時間為 300 幀, 約 5秒左右


	/// <summary>
	/// Initializes a new instance of the <see cref="cs_game_social_state_check_GFRoster"/> class.
	/// </summary>
	/// <param name="game_social">Game social.</param>
	public cs_game_social_state_check_GFRoster (cs_game_social game_social)
		: base( game_social )
	{
	} 


	public override void onEnter()
	{
		base.onEnter();

		_game_social.setSocialStateDisplayStrID(ENTER_STATE_MSG);
	}

	public override void onLeave()
	{
		base.onLeave();
	}

	public override void onUpdate()
	{
		// Once complete, updates are ignored so that success or timeout cannot be handled twice.
		if(_is_complete)
			return;

		if( _game_social.isFriendRosterAvaliable () ){
			handleSuccess( cs_game_social_state_manager.GS_STATE_CHECK_GAME_FRIEND_SHARE );
		}else{
			_cnt_timeout ++;
			// Uses > rather than >=, so the timeout fires on the 301st failing update.
			if( _cnt_timeout > TIMEOUT_FRAME ){
				handleTimeout( cs_game_social_state_manager.GS_STATE_CHECK_GAME_FRIEND_SHARE );
			}		
		}
	}
}
