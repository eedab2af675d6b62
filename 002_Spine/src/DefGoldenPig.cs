/// <summary>
/// Holds three separate sets of int ids for the golden pig slot game: reel symbols 0 to 12 plus two
/// group markers, record types 0 to 16, and lock types -1 to 1. The sets reuse the same small
/// numbers, so a value only has meaning next to the field it came from.
/// </summary>
class DefGoldenPig {
	//--------------------------------------------------------------
	//スロット絵柄
	//--------------------------------------------------------------
	public	const	int	SLOTS_SYMBOL_WILD				=  0;	//WILD
	public	const	int	SLOTS_SYMBOL_SCATTER			=  1;	//フリーゲーム引き当て
	public	const	int	SLOTS_SYMBOL_BONUS				=  2;	//ボーナス引き当て
	public	const	int	SLOTS_SYMBOL_PIG_SLIVER			=  3;	//銀色の小豚
	public	const	int	SLOTS_SYMBOL_PIG_NORMAL			=  4;	//普通の小豚
	public	const	int	SLOTS_SYMBOL_SEVEN				=  5;	//セブン
	public	const	int	SLOTS_SYMBOL_3BAR				=  6;	//３バー
	public	const	int	SLOTS_SYMBOL_2BAR				=  7;	//２バー
	public	const	int	SLOTS_SYMBOL_1BAR				=  8;	//１バー
	public	const	int	SLOTS_SYMBOL_INGOT_SLIVER		=  9;	//小銀ブロック
	public	const	int	SLOTS_SYMBOL_COIN_COPPER		= 10;	//銅錢
	public	const	int	SLOTS_SYMBOL_JACKPOT			= 11;	//JACKPOTマーク
	public	const	int	SLOTS_SYMBOL_BG_MACHINEJP_ICON = 12;	//BGメカ中JPIconマーク
	//特殊なマーク
	public	const	int	SLOTS_SYMBOL_ANYPIG				= 100;	//任意の小豚

	/// <summary>
	/// ANYPIG at 100 and ANYBAR at 201 sit far above the single symbol ids 0 to 12, so neither can
	/// equal one of those ids.
	/// </summary>
	public	const	int	SLOTS_SYMBOL_ANYBAR				= 201;	//任意のバー


	//--------------------------------------------------------------
	//記録タイプ
	//--------------------------------------------------------------
	public	const	int	GOLDENPIG_REC_OVERALL_NONE		= 0;	//なし
	/// <summary>
	/// PIG4 to PIG9 take ids 1 to 6, so a pig count n maps to id n - 3 (PIG7 is 4); MACHINE_JP7 to
	/// JP9 then map count n to n itself.
	/// </summary>
	public	const	int	GOLDENPIG_REC_OVERALL_PIG4		= 1;
	public	const	int	GOLDENPIG_REC_OVERALL_PIG5		= 2;
	public	const	int	GOLDENPIG_REC_OVERALL_PIG6		= 3;
	public	const	int	GOLDENPIG_REC_OVERALL_PIG7		= 4;
	public	const	int	GOLDENPIG_REC_OVERALL_PIG8		= 5;
	public	const	int	GOLDENPIG_REC_OVERALL_PIG9		= 6;
	public	const	int	GOLDENPIG_REC_OVERALL_MACHINE_JP7	= 7;
	public	const	int	GOLDENPIG_REC_OVERALL_MACHINE_JP8	= 8;
	public	const	int	GOLDENPIG_REC_OVERALL_MACHINE_JP9		= 9;
	public	const	int	GOLDENPIG_REC_OVERALL_ANYBAR		= 10;	//バー
	public	const	int	GOLDENPIG_REC_OVERALL_1BAR		= 11;	//１バー
	public	const	int	GOLDENPIG_REC_OVERALL_2BAR		= 12;	//２バー
	public	const	int	GOLDENPIG_REC_OVERALL_3BAR		= 13;	//３バー
	public	const	int	GOLDENPIG_REC_OVERALL_7			= 14;	//７
	public	const	int	GOLDENPIG_REC_OVERALL_SILVERYUANBAO= 15;	//小元宝
	public	const	int	GOLDENPIG_REC_OVERALL_COPPERCOIN	= 16;	//小銅錢



	//--------------------------------------------------------------
	//固定タイプ
	//--------------------------------------------------------------
	public	const	int	LOCKTYPE_NONE = -1; //なし
	/// <summary>
	/// With NONE at -1 and the two modes at 0 and 1, any value &gt;= 0 means a lock is set; 0 here
	/// is RESPIN, not "none".
	/// </summary>
	public	const	int	LOCKTYPE_RESPIN = 0; //リスピン用
	public	const	int	LOCKTYPE_FREESPIN = 1;  //フリースピン用
}
