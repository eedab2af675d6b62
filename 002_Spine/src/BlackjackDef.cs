class BlackjackDef {
	/// <summary>
	/// This time is in seconds.
	/// </summary>
	public const float cardShiftTime = 0.5f;
	//配り方
	public const string DEAL_STYLE_MOVETO = "bj_deal_style_moveto";
	public const string DEAL_STYLE_FADE_IN = "bj_deal_style_fade_in";
	public const string DEAL_STYLE_MOVETO_TURN = "bj_deal_style_moveto_turn";

	public const int GAME_MODE_NONE = 0x0000;
	/// <summary>
	/// The game mode values are bit values.
	/// </summary>
	public const int GAME_MODE_WAIT_JOIN  = 0x0002;

	//プレイヤー数
	public const int SeatNum = 6;
	//ディーラーの席ID
	public const int BankerSeatID = 5;
	//客の数
	public const int UserSeatNum = 5;
	/// <summary>
	/// There are 6 seats, and seat 5 is the dealer, so the players use seats 0 to 4 (5 in total).
	/// </summary>
	public const int HideCardID = 1;
	public const int PileNum = 2;
	public const int CardDecNum = 4;
	public const int HandCardNum = 19;

	/// the card pile tag base id.
	public const int PILE_TAG_ID_SEAT_ZERO			= 0;
	/// a card pile tag id.
	public const int PILE_TAG_ID_SEAT_ONE			= 1;
	/// a card pile tag id.
	public const int PILE_TAG_ID_SEAT_TWO			= 2;
	/// card pile tag id.
	public const int PILE_TAG_ID_BET_BOX			= 4;
	/// card pile tag id.
	public const int PILE_TAG_ID_INSURE			= 5;
	/// a card pile.
	public const int PILE_TAG_ID_ANYPAIR			= 6;
	/// the max tag pile id num
	public const int MAX_TAG_PILE_NUM = 7;

	// the plane of game scene.
	public const uint PLANE_GAME_SCENE	  = 10; // plane of game scene.
	// the plane of game table.
	public const uint PLANE_GAME_TABLE	  = 20; // plane of game table.
	/// <summary>
	/// Bet-here signs sit between the table (20) and the bet limit (50).
	/// </summary>
	public const uint PLANE_BET_HERE_SIGN	  = 25; // plane of bet here.
	// bet limit sign for banker seat.
	public const uint PLANE_GAME_BET_LIMIT = 50;

	// the plane of players score board.
	public const uint PLANE_SCORE_BOARD = 1;
	// the plane of card.
	public const uint PLANE_CARD        = 10;

	// the plane of info.
	public const uint INFO_PLANE        = 20;

	// the plane of bet.
	public const uint PLANE_GAME_BET = 1000;
	// the plane of bet infomation.
	public const uint PLANE_GAME_BET_INFO = 1700;
	// the plan of hint sit down
	public const uint PLANE_GAME_HINT_SIT_DOWN = 2000;

	/// buy in enough. for try sit down, need enough chip. enough this value.
	public const int TRY_SITDOWN_BUYIN = 1000;

	/// the animation time for bet, if lose.
	public const float ANI_TIME_BET_LOSE = 0.9f;
	/// the animation time for bet, if win.
	public const float ANI_TIME_BET_WIN = 0.6f;
	/// the animation time for bet, if push.
	public const float ANI_TIME_BET_PUSH = 0.8f;
	/// the animation time for bet, for add chip.
	public const float ANI_TIME_BET_ADD = 0.1f;
	/// the animation time for bet, for move chip to there.
	public const float ANI_TIME_BET_MOVE = 0.1f;
	/// the animation time for bet, for double.
	public const float ANI_TIME_BET_DOUBLE = 0.3f;
	/// the animation time for bet, for split.
	public const float ANI_TIME_BET_SPLIT = 0.2f;
	/// the animation time for card, for cards move to here.
	public const float ANI_TIME_MI_CARD = 0.3f;
	/// the animation time for card, for hold here.
	public const float ANI_TIME_MI_CARD_HOLD = 1.0f;
	/// the animation time for card, for caed card show.
	public const float ANI_TIME_SHOW_CARD = 0.3f;
	/// the animation time for deal the card.
	public const float ANI_TIME_DEAL_CARD = 0.5f;
	/// the animation time for remove the card.
	public const float ANI_TIME_REMOVE_CARD = 0.4f;

	// バイインの区分
	/// no buy in at all.
	public const int BUY_IN_TYPE_NONE			= 0;
	/// buy in for try sit down.
	public const int BUY_IN_TYPE_SIT_DOWN		= 1;
	/// buy in for try sit down, but chip is not enough.
	public const int BUY_IN_TYPE_CHIP_NOT_ENOUGH	= 2;
	/// buy in for bet.
	public const int BUY_IN_TYPE_BET			= 3;
	/// buy in for any pair bet.
	public const int BUY_IN_TYPE_ANYPAIR		= 4;
	/// buy in for split.
	public const int BUY_IN_TYPE_SPLIT		= 5;
	/// buy in for double.
	public const int BUY_IN_TYPE_DOUBLE		= 6;
	/// buy in for insure.
	public const int BUY_IN_TYPE_INSURE		= 7;
	/// buy in for rebet.
	public const int BUY_IN_TYPE_REBET		= 8;

	// 記録分析
	/// no information.
	public const int BJ_INFO_NONE = 0;
	/// Blackjack.
	public const int BJ_INFO_BLACKJACK = 1;
	/// the card number is less than 22 or higher than that of the dealer.
	public const int BJ_INFO_WIN = 2;
	/// the card number is greater than 22.
	public const int BJ_INFO_BUST = 3;
	/// the card number is less than that of the dealer and than 22.
	public const int BJ_INFO_LOSE =	4;
	/// Surrender.
	public const int BJ_INFO_SURRENDER = 5;
	/// 引き分け
	public const int BJ_INFO_PUSH = 6;
	/// Insurance
	public const int BJ_INFO_INSURANCE = 7;
	/// the number of bj info type 
	public const int MAX_BJ_INFO_NUM = 8;

	/// <summary>
	/// This is declared as uint, unlike the int bet constants elsewhere.
	/// </summary>
	public const uint MAX_BET_NUM = 4;

}
