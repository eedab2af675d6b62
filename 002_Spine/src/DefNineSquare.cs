//--------------------------------------------------------------
//全般定数
//--------------------------------------------------------------
class DefNineSquare
{
	//記録タイプ
	public	const	int	NINESQUARE_REC_OVERALL_NONE			= 0;		//なし
	/// <summary>
	/// Record ids run 0 to 13; ANYBAR at 7 comes before the single bars 8 to 10, as ANY7 at 11
	/// comes before RED7 and BLUE7.
	/// </summary>
	public	const	int	NINESQUARE_REC_OVERALL_FRUIT			= 1;		//フルーツ
	public	const	int	NINESQUARE_REC_OVERALL_CHERRY		= 2;		//チェリー
	public	const	int	NINESQUARE_REC_OVERALL_ORANGE		= 3;		//オレンジ
	public	const	int	NINESQUARE_REC_OVERALL_APPLE			= 4;		//アップル
	public	const	int	NINESQUARE_REC_OVERALL_GRAPE			= 5;		//グレープ
	public	const	int	NINESQUARE_REC_OVERALL_WATERMELON	= 6;		//ウォーターメロン
	public	const	int	NINESQUARE_REC_OVERALL_ANYBAR		= 7;		//バー
	public	const	int	NINESQUARE_REC_OVERALL_1BAR			= 8;		//１バー
	public	const	int	NINESQUARE_REC_OVERALL_2BAR			= 9;		//２バー
	public	const	int	NINESQUARE_REC_OVERALL_3BAR			= 10;	//３バー
	public	const	int	NINESQUARE_REC_OVERALL_ANY7			= 11;	//セブン
	public	const	int	NINESQUARE_REC_OVERALL_RED7			= 12;	//レッドセブン
	public	const	int	NINESQUARE_REC_OVERALL_BLUE7			= 13;	//ブルーセブン

	/// <summary>
	/// One more than the highest id (BLUE7, 13), and it counts NONE, so an array of this length can
	/// be indexed by any record type.
	/// </summary>
	public	const	int	NINESQUARE_REC_OVERALL_NUM			= 14;	//記録タイプの数


	//初期化
	public DefNineSquare() {
	}
}
