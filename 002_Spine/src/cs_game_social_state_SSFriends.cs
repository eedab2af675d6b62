/*
 * Shows a sync message and asks the social object to sync friends. Each onUpdate then checks
 * whether the server's friend-sync response and the shared friend data are both ready. The state
 * moves to the available state on success, or once the counter reaches the timeout.
 */
using UnityEngine;

public class cs_game_social_state_SSFriends : cs_game_social_state_base
{
	private const string ENTER_STATE_MSG		= "Synchronizing facebook friends ...";
	private const int CHECK_FRAME			= 1;		//幾幀檢查一次
	private const int TIMEOUT_FRAME			= 600;		//timeout 時間為 600 幀, 約 10秒左右
	private const int SR_TIMEOUT_SVR_NO_RESPONSE 	= 2;
	private const int SR_TIMEOUT_FSHARE		= 3;

	public cs_game_social_state_SSFriends (cs_game_social game_social)
	 : base(game_social)
	{
	} 


	public override void onEnter()
	{
		base.onEnter();

		_game_social.setSocialStateDisplayStrID(ENTER_STATE_MSG);
		_game_social.syncFriendAfterGameDbFriendShareReady();
	}

	public override void onLeave()
	{
		base.onLeave();
	}

	public override void onUpdate()
	{
		if(_is_complete)
			return;

		if( _game_social.isSvrSyncFriendResponsed () && _game_social.isFriendSharedAvaliable ()){
			handleSuccess( cs_game_social_state_manager.GS_STATE_AVALIABLE );
		}else{
            _cnt_timeout ++;
			// With >=, the timeout fires on the 600th update that fails the check.
			if( _cnt_timeout >= TIMEOUT_FRAME ){
				handleTimeout( cs_game_social_state_manager.GS_STATE_AVALIABLE );
			}		
		}
	}
		
	/// <summary>
	/// Works the time out.
	/// </summary>
	/// <param name="state">State.</param>
	protected override void handleTimeout( int state ){

		completeStateAndChangeToNext (state);

		// The timeout log records which condition was still missing; a missing server response is
		// reported ahead of missing share data.
		if (!_game_social.isSvrSyncFriendResponsed ()) {
			_game_social.addStateCompleteLog (false, state, SR_TIMEOUT_SVR_NO_RESPONSE, _cnt_timeout);
		} else {
			_game_social.addStateCompleteLog (false, state, SR_TIMEOUT_FSHARE, _cnt_timeout);
		}
	}

}
