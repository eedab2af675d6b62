class ActTypeBlackjack {
	//ACTのタイプ
	public const int BJ_ACT_TYPE_NONE				= 0x00;	// 無効
	public const int BJ_ACT_TYPE_TRY_SITDOWN		= 0x01;	// 着席
	public const int BJ_ACT_TYPE_TRY_STANDUP		= 0x02;	// 離席
	public const int BJ_ACT_TYPE_BET				= 0x03;	// 下注
	public const int BJ_ACT_TYPE_BET_ANYPAIR		= 0x04;	// any pair bet.
	public const int BJ_ACT_TYPE_RESPONSE			= 0x05;	// サーバーの返事
	public const int BJ_ACT_TYPE_INFO				= 0x06;	// 情報
	public const int BJ_ACT_TYPE_CLEAR_ALL_BET		= 0x07;	// 全下注のクリア
	public const int BJ_ACT_TYPE_READY_TO_DEAL		= 0x08;	// 配る準備
	public const int BJ_ACT_TYPE_RE_INSURE			= 0x09;	//re insure request
	public const int BJ_ACT_TYPE_RE_INSURE_ALL		= 0x0a;	//for other seat re insure

	// request from client
	public const int BJ_ACT_TYPE_HIT				= 0x01;	//ヒット
	public const int BJ_ACT_TYPE_STAND				= 0x02;	//スタンド
	public const int BJ_ACT_TYPE_SPLIT				= 0x03;	//スプリット
	public const int BJ_ACT_TYPE_DOUBLE				= 0x04;	// ダブルダウン
	public const int BJ_ACT_TYPE_SURRENDER			= 0x05;	//降り
	public const int BJ_ACT_TYPE_INSURE				= 0x06;	//保険
	public const int BJ_ACT_TYPE_NO_INSURE			= 0x07;	//保険しない
}
