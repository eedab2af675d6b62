using UnityEngine;

public class cs_game_social_state_check_SNetwork : cs_game_social_state_base
{

	private const string ENTER_STATE_MSG	= "Initializing facebook ...";
	private const int CHECK_FRAME			= 1;		//幾幀檢查一次
	private const int TIMEOUT_FRAME			= 900;		//timeout 時間為 900 幀, 約 15秒左右 讓 facebook 登入來得及

	/// <summary>
	/// Initializes a new instance of the <see cref="cs_game_social_state_check_SNetwork"/> class.
	/// </summary>
	/// <param name="game_social">Game social.</param>
	public cs_game_social_state_check_SNetwork (cs_game_social game_social)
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
		if(_is_complete)
			return;

		if( _game_social.isSocialNetworkDataAvaliable () ){

            if (GameConfig.DEBUG)
            {
                Debug.Log("把sn資料存入buffer");
            }

			// Friend data is buffered before the change is queued, so the sync step can use it.
			_game_social.addSnFriendDataInBuffer ();
			
			// Only this path goes to the friend sync step.
			handleSuccess( cs_game_social_state_manager.GS_STATE_SYNC_SN_FRIENDS );
		}else{
            _cnt_timeout ++;
			// When not logged in, the step ends on its first failed frame instead of waiting out
			// the 900.
			if( _cnt_timeout >= TIMEOUT_FRAME  || !_game_social.isFacebookLogin () ){ 
                //超時 或 facebook 沒有登入

				//為了讓網路慢的時候可以登入. 改為直接NEXT
				handleTimeout( cs_game_social_state_manager.GS_STATE_AVALIABLE );
			}		
		}
	}
}
