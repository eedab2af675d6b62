using UnityEngine;

public class cs_game_social_state_avaliable : cs_game_social_state_base
{
	/// <summary>
	/// Initializes a new instance of the <see cref="cs_game_social_state_avaliable"/> class.
	/// </summary>
	/// <param name="game_social">Game social.</param>
	public cs_game_social_state_avaliable (cs_game_social game_social)
		: base( game_social )
	{
	}


	/// <summary>
	/// Does not call base.onEnter and has no onUpdate, so its work happens once on entry; friends
	/// are set up before the ready signal.
	/// </summary>
	public override void onEnter()
	{
		_game_social.initAppAndNonAppFriends (); //進行 friend的初始化
		_game_social.sendSocialReady();
	}
}
