/*
 * Waits for shared friend data, then moves on to the social network check whether the data arrived
 * or the timeout count was reached.
 */
using UnityEngine;

public class cs_game_social_state_check_GFShare : cs_game_social_state_base
{
	private const string ENTER_STATE_MSG	= "Initializing friend's information ...";
	private const int CHECK_FRAME			= 1;		//幾幀檢查一次
	private const int TIMEOUT_FRAMS			= 900;		//timeout 時間為 900 幀, 約 15秒左右 

	/// <summary>
	/// Initializes a new instance of the <see cref="cs_game_social_state_check_GFShare"/> class.
	/// </summary>
	/// <param name="game_social">Game social.</param>
	public cs_game_social_state_check_GFShare (cs_game_social game_social)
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
		// This guard stops a second completion after the state has finished.
		if(_is_complete)
			return;

		if( _game_social.isFriendSharedAvaliable () ){
			handleSuccess( cs_game_social_state_manager.GS_STATE_CHECK_GAME_SOCIAL_NETWORK );
		}else{
			_cnt_timeout ++;
			// Fires on the 900th failing update; both outcomes lead to the same next state and
			// differ only in the log.
			if( _cnt_timeout >= TIMEOUT_FRAMS  ){
                handleTimeout( cs_game_social_state_manager.GS_STATE_CHECK_GAME_SOCIAL_NETWORK );
			}		
		}
	}
}
