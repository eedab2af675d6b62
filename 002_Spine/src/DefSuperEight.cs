/*
 * Holds constants for the Super Eight game: record-type ids 0 to 12 with a count of 13, three
 * wager outcomes, and a static list of minimum link counts, which is the only member that needs
 * System.Collections.Generic.
 */
using System.Collections.Generic;

/// <summary>
/// The link-count list holds eight entries, the first four equal to 3 and the last four to 4, one
/// block for each of the two record groups its comments name.
/// </summary>
class DefSuperEight {
	//--------------------------------------------------------------
	//抽選結果、記録
	//--------------------------------------------------------------
	public static readonly List<int> LEAST_SYMBOL_LINK_NUM =
	new List<int>{	// 通常7倍記録、100倍記録の最小連鎖数
		3,3,3,3,		// 通常7倍記録の最小連鎖数
		4,4,4,4,		// 100倍記録の最小連鎖数
	};

	//記録タイプ
	public	const	int	SUPER8_REC_OVERALL_NONE				= 0;		//なし
	public	const	int	SUPER8_REC_OVERALL_FRUIT			= 1;		//フルーツ
	public	const	int	SUPER8_REC_OVERALL_CHERRY			= 2;		//チェリー
	public	const	int	SUPER8_REC_OVERALL_ORANGE			= 3;		//オレンジ
	public	const	int	SUPER8_REC_OVERALL_GRAPE			= 4;		//グレープ
	public	const	int	SUPER8_REC_OVERALL_WATERMELON		= 5;		//ウォーターメロン
	public	const	int	SUPER8_REC_OVERALL_BELL				= 6;		//ベル
	public	const	int	SUPER8_REC_OVERALL_STAR				= 7;		//スター
	public	const	int	SUPER8_REC_OVERALL_1BAR				= 8;		//１バー
	public	const	int	SUPER8_REC_OVERALL_ANY7				= 9;		//セブン
	public	const	int	SUPER8_REC_OVERALL_RED7				= 10;		//レッドセブン
	public	const	int	SUPER8_REC_OVERALL_BLUE7			= 11;		//ブルーセブン
	public	const	int	SUPER8_REC_SPECIAL					= 12;		//スペシャル記録

	/// <summary>
	/// SPECIAL at 12 lies inside this count, so a 13-slot array covers it along with NONE at 0.
	/// </summary>
	public	const	int	SUPER8_REC_OVERALL_NUM				= 13;		//記録タイプの数

	//ウエイジャー記録
	public	const	int	SUPER8_WAGER_RESULT_LOSE			= 0;		//負け
	/// <summary>
	/// Wager outcomes 0 to 2 form a separate set with LOSE at 0, so a default-initialised int field
	/// reads as a loss.
	/// </summary>
	public	const	int	SUPER8_WAGER_RESULT_WIN				= 1;		//勝ち
	public	const	int	SUPER8_WAGER_RESULT_DRAW			= 2;		//引き分け

	//初期化
	public DefSuperEight() {
	}
}
