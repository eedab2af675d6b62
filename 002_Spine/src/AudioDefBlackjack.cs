/// <summary>
/// Names the blackjack audio: string keys for the dealer voice lines and int ids for sound effects,
/// grouped as general, seat, bet and card sounds.
/// </summary>
class AudioDefBlackjack {
	// ボイス
	public const string VOICE_PLACE_YOUR_BETS				= "voice_place_your_bets";
	public const string VOICE_NO_MORE_BETS				= "voice_no_more_bets";
	public const string VOICE_YOU_WIN					= "voice_you_win";
	public const string VOICE_BL_BLACKJACK					= "voice_blackjack";
	public const string VOICE_BL_DEALER_HAS				= "voice_dealer_has";
	public const string VOICE_PUSH						= "voice_push";

	//クリック
	public	const	int	SOUND_GE_BTN					=	1;	//ボタンを押す音
	public	const	int	SOUND_GE_FLIP					=	2;	//めくる音
	public	const	int	SOUND_GE_HINT					=	3;	//ヒント音
	public	const	int	SOUND_GE_TIME_TICK				=	4;	//時間カウント音
	public	const	int	SOUND_GE_TIME_UP				=	5;	//時間切れ音
	//席
	public	const	int	SOUND_SEAT_SIT					=	6;	//着席
	public	const	int	SOUND_SEAT_LEAVE				=	7;	//離席
	//下注
	public	const	int	SOUND_BET_SWITCH				=	8;	//下注の切り替え
	public	const	int	SOUND_BET_COLLECT				=	9;	//下注の回収
	public	const	int	SOUND_BET_FEW					=	10;	//下注（少量）
	public	const	int	SOUND_BET_ALOT					=	11;	//下注（大量）
	//カード
	public	const	int	SOUND_CARD_DEAL					=	12;	//配る
	public	const	int	SOUND_CARD_COLLOECT				=	13;	//収拾
	public	const	int	SOUND_CARD_FILP					=	14;	//めくり返し
	/// <summary>
	/// Card sound ids jump from 14 to 18, so the int ids are not contiguous; an array indexed
	/// directly by them needs a length of at least 19.
	/// </summary>
	public	const	int	SOUND_CARD_BUST					=	18;	//バースト
}
