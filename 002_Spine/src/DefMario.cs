//--------------------------------------------------------------
//全般定数
//--------------------------------------------------------------
class DefMario
{
	//小瑪利の台タイプ
	public	const	int	SMALLMARIO_TYPE_NORMAL				= 1;	//通常
	/// <summary>
	/// Table type ids run 1 to 3 with no 0, so a zeroed field matches none of these types.
	/// </summary>
	public	const	int	SMALLMARIO_TYPE_SLOT				= 2;	//遊戯性重視
	public	const	int	SMALLMARIO_TYPE_PROBABILITY			= 3;	//稼働重視

	//最大座席数
	public	const	int	SMALLMARIO_MAX_SEAT_NUM				= 5;

	//無効座位 ID
	public	const	int	SMALLMARIO_SEATID_NO_SEAT			= -1;

	//ベットの最大値、デフォルト、最小値
	public	const	int	SMALLMARIO_MAX_BET_NUM				= 9;
	/// <summary>
	/// Default and minimum bet are both 1 and the maximum is 9, so these bounds give 1 to 9
	/// inclusive; BEST_MIN below is 10 and lies outside that span.
	/// </summary>
	public	const	int	SMALLMARIO_DEFAULT_BET_NUM			= 1;	//最初のベット値
	public	const	int	SMALLMARIO_MIN_BET_NUM				= 1;
	public	const	int	SMALLMARIO_BEST_MIN_BET_NUM			= 10;	//最小ベット%が１０の場合

	//ギャンブルできる回数
	public	const	int	SMALLMARIO_MAX_GAMBLE_TIMES			= 6;

	//オートベットの最大回数
	public	const	int	SMALLMARIO_MAX_AUTO_SPIN_TIMES		= 10;

	//リクエストターゲット
	public	const	int	SMALLMARIO_RQE_TARGAT_PLAYER		= 0;
	/// <summary>
	/// Targets take 0 to 2; PLAYER at 0 is also the value a zeroed field holds.
	/// </summary>
	public	const	int	SMALLMARIO_RQE_TARGAT_ALL			= 1;
	public	const	int	SMALLMARIO_RQE_TARGAT_EXCEPT_PLAYER	= 2;

	//抽選結果
	public	const	int	SMALLMARIO_SPIN_RESULT_NONE			= 0;	//なし
	/// <summary>
	/// NONE at 0 means no result yet, distinct from NOTHING at 1, a miss; a test for a miss must
	/// compare with 1, not 0.
	/// </summary>
	public	const	int	SMALLMARIO_SPIN_RESULT_NOTHING		= 1;	//外れ
	public	const	int	SMALLMARIO_SPIN_RESULT_NORMAL		= 2;	//通常当たり
	public	const	int	SMALLMARIO_SPIN_RESULT_SCATTER		= 3;	//フリーゲーム当たり
	public	const	int	SMALLMARIO_SPIN_RESULT_TRAIN		= 4;	//トレイン当たり
	public	const	int	SMALLMARIO_SPIN_RESULT_JP			= 5;	//BIG当たり

	//ギャンブル抽選結果
	public	const	int	SMALLMARIO_GAMBLE_RESULT_NONE		= 0;	//なし
	/// <summary>
	/// Gamble results here and the gamble requests below both use 0 to 4 with 0 as none, so a bare
	/// value needs its field to be read: 3 is a win here but SELECT there.
	/// </summary>
	public	const	int	SMALLMARIO_GAMBLE_RESULT_GAMBLE_E	= 1;	//終了
	public	const	int	SMALLMARIO_GAMBLE_RESULT_GAMBLE_L	= 2;	//負け
	public	const	int	SMALLMARIO_GAMBLE_RESULT_GAMBLE_W	= 3;	//勝ち
	public	const	int	SMALLMARIO_GAMBLE_RESULT_GAMBLE_W_MAX	= 4;	//勝ちの最大

	public	const	int	SMALLMARIO_GAMBLE_REQ_NONE			= 0;	//なし
	public	const	int	SMALLMARIO_GAMBLE_REQ_OPEN			= 1;	//ギャンブルをする
	public	const	int	SMALLMARIO_GAMBLE_REQ_EXIT			= 2;	//ギャンブルを終了する
	public	const	int	SMALLMARIO_GAMBLE_REQ_SELECT		= 3;	//選択する
	public	const	int	SMALLMARIO_GAMBLE_REQ_END			= 4;	//終了する

	//大当たりレベル
	public	const	int	SMALLMARIO_BIG_WIN_LEVEL_NONE		= 0;	//なし
	/// <summary>
	/// Big-win levels rise from 0 to 5; COPPER and SLIVER share their names with the 10 and 20 odds
	/// multipliers just below.
	/// </summary>
	public	const	int	SMALLMARIO_BIG_WIN_LEVEL_NORMAL		= 1;	//通常
	public	const	int	SMALLMARIO_BIG_WIN_LEVEL_COPPER		= 2;	//銅色
	public	const	int	SMALLMARIO_BIG_WIN_LEVEL_SLIVER		= 3;	//銀色
	public	const	int	SMALLMARIO_BIG_WIN_LEVEL_JP			= 4;	//JP成功
	public	const	int	SMALLMARIO_BIG_WIN_LEVEL_MEGA		= 5;	//MEGA

	public	const	int	SMALLMARIO_BIG_WIN_ODDS_COPPER		= 10;	//銅色倍数
	public	const	int	SMALLMARIO_BIG_WIN_ODDS_SLIVER		= 20;	//銀色倍数

	//倍率タイプ
	public	const	int	SMALLMARIO_ODDS_TYPE_0_0			= 0;	//スキル無し フィーバー無し
	/// <summary>
	/// Odds types pack two indices of 0 to 3 as first * 4 + second; for example TYPE_2_1 is 2 * 4 +
	/// 1 = 9, and the sixteen values fill 0 to 15 with no gaps.
	/// </summary>
	public	const	int	SMALLMARIO_ODDS_TYPE_0_1			= 1;
	public	const	int	SMALLMARIO_ODDS_TYPE_0_2			= 2;
	public	const	int	SMALLMARIO_ODDS_TYPE_0_3			= 3;

	/// <summary>
	/// First index 1 starts at 4; by the group comments, bit 0 of the first index is the skill flag
	/// and bit 1 the fever flag, so 3 has both.
	/// </summary>
	public	const	int	SMALLMARIO_ODDS_TYPE_1_0			= 4;	//スキル有り フィーバー無し
	public	const	int	SMALLMARIO_ODDS_TYPE_1_1			= 5;
	public	const	int	SMALLMARIO_ODDS_TYPE_1_2			= 6;
	public	const	int	SMALLMARIO_ODDS_TYPE_1_3			= 7;

	public	const	int	SMALLMARIO_ODDS_TYPE_2_0			= 8;	//スキル無し フィーバー有り
	public	const	int	SMALLMARIO_ODDS_TYPE_2_1			= 9;
	public	const	int	SMALLMARIO_ODDS_TYPE_2_2			= 10;
	public	const	int	SMALLMARIO_ODDS_TYPE_2_3			= 11;

	public	const	int	SMALLMARIO_ODDS_TYPE_3_0			= 12;	//スキル有り フィーバー有り
	public	const	int	SMALLMARIO_ODDS_TYPE_3_1			= 13;
	public	const	int	SMALLMARIO_ODDS_TYPE_3_2			= 14;
	public	const	int	SMALLMARIO_ODDS_TYPE_3_3			= 15;
	/// <summary>
	/// Equals 4 * 4, the number of odds types, so an array of this length can be indexed by any of
	/// them.
	/// </summary>
	public	const	int	SMALLMARIO_ODDS_TYPE_NUM			= 16;

	//倍率タイプ
	public	const	int	SMALLMARIO_ODD_TYPE_NUM				= 4;

	//トレインの長さ
	public	const	int	SMALLMARIO_TRAIN_LENGTH				= 6;

	//スキャター最大表示数
	public	const	int	SMALLMARIO_SCATTER_NUM_MAX			= 12;		//スキャターの最大表示数

	//マシンステート
	public	const	int	SMALLMARIO_MACHINE_STATE_NONE				= 0;	//何もない
	/// <summary>
	/// Machine states are sequential, not bit flags: BET at 3 equals WAIT | WAIT_AFTER_WIN, so
	/// states cannot be combined with | and must be compared for equality.
	/// </summary>
	public	const	int	SMALLMARIO_MACHINE_STATE_WAIT				= 1;	//スピンリクエストを待つ状態
	public	const	int	SMALLMARIO_MACHINE_STATE_WAIT_AFTER_WIN		= 2;	//当たった後のスピンリクエストを待つ状態
	public	const	int	SMALLMARIO_MACHINE_STATE_BET				= 3;	//ベットリクエスト送信してレスポンスを待つ
	public	const	int	SMALLMARIO_MACHINE_STATE_SPIN				= 4;	//抽選演出中
	public	const	int	SMALLMARIO_MACHINE_STATE_GAMBLE				= 5;	//ギャンブル中
	public	const	int	SMALLMARIO_MACHINE_STATE_AUTO_SPIN			= 6;	//オートスピン状態

	//アイコンタイプ
	public	const	int	SMALLMARIO_ICON_TYPE_NONE			= 255;	//なし
	/// <summary>
	/// Real icon types run 0 to 13 and NONE is 255, the largest byte value, so NONE stays outside
	/// the 14 types that ICON_TYPE_NUM counts.
	/// </summary>
	public	const	int	SMALLMARIO_ICON_TYPE_0				= 0;	//0
	public	const	int	SMALLMARIO_ICON_TYPE_1				= 1;	//1
	public	const	int	SMALLMARIO_ICON_TYPE_2				= 2;	//2
	public	const	int	SMALLMARIO_ICON_TYPE_3				= 3;	//3
	public	const	int	SMALLMARIO_ICON_TYPE_4				= 4;	//4
	public	const	int	SMALLMARIO_ICON_TYPE_5				= 5;	//5
	public	const	int	SMALLMARIO_ICON_TYPE_6				= 6;	//6
	public	const	int	SMALLMARIO_ICON_TYPE_7				= 7;	//7
	public	const	int	SMALLMARIO_ICON_TYPE_8				= 8;	//8
	public	const	int	SMALLMARIO_ICON_TYPE_9				= 9;	//9
	public	const	int	SMALLMARIO_ICON_TYPE_10				= 10;	//10
	/// <summary>
	/// Only number icons 0 to 10 have an ODDS entry below; EXTRA_L, EXTRA_R and JP (11 to 13) have
	/// none, which is why ODDS_NUM is 11 against ICON_TYPE_NUM 14.
	/// </summary>
	public	const	int	SMALLMARIO_ICON_TYPE_EXTRA_L		= 11;	//Extra(左)
	public	const	int	SMALLMARIO_ICON_TYPE_EXTRA_R		= 12;	//Extra(右)
	public	const	int	SMALLMARIO_ICON_TYPE_JP				= 13;	//JP
	public	const	int	SMALLMARIO_ICON_TYPE_NUM			= 14;	//個数

	//ベット数
	public	const	int	SMALLMARIO_BET_NUM					= 9;	//ベット数

	//グループ
	public	const	int	SMALLMARIO_GROUP_2					= 0;
	/// <summary>
	/// Group ids run 0 to 4, and GROUP_NUM 5 counts them for sizing arrays.
	/// </summary>
	public	const	int	SMALLMARIO_GROUP_5					= 1;
	public	const	int	SMALLMARIO_GROUP_R					= 2;
	public	const	int	SMALLMARIO_GROUP_L					= 3;
	public	const	int	SMALLMARIO_GROUP_U					= 4;
	public	const	int	SMALLMARIO_GROUP_NUM				= 5;

	//レイアウトタイプ
	public	const	int	SMALLMARIO_LAYOUT_TYPE_NORMAL		= 0;
	/// <summary>
	/// Only one layout type exists, NORMAL at 0, so the count is 1.
	/// </summary>
	public	const	int	SMALLMARIO_LAYOUT_TYPE_NUM			= 1;

	//オッズ
	public	const	int	SMALLMARIO_ODDS_NONE				= 999;	//オッズなし
	/// <summary>
	/// Odds are indexed 0 to 10 by their trailing number; ODDS_NONE 999 is a sentinel far above the
	/// largest real odds, 200.
	/// </summary>
	public	const	int	SMALLMARIO_ODDS_0					= 2;	//0
	public	const	int	SMALLMARIO_ODDS_1					= 5;	//1
	public	const	int	SMALLMARIO_ODDS_2					= 10;	//2
	public	const	int	SMALLMARIO_ODDS_3					= 15;	//3
	/// <summary>
	/// ODDS_4 and ODDS_5 are both 20, so an odds value cannot be mapped back to a single index.
	/// </summary>
	public	const	int	SMALLMARIO_ODDS_4					= 20;	//4
	public	const	int	SMALLMARIO_ODDS_5					= 20;	//5
	public	const	int	SMALLMARIO_ODDS_6					= 30;	//6
	public	const	int	SMALLMARIO_ODDS_7					= 40;	//7
	public	const	int	SMALLMARIO_ODDS_8					= 50;	//8
	public	const	int	SMALLMARIO_ODDS_9					= 100;	//9
	public	const	int	SMALLMARIO_ODDS_10					= 200;	//10
	public	const	int	SMALLMARIO_ODDS_NUM					= 11;	//個数

	/// <summary>
	/// Twenty-four layout positions, ICON_0 to ICON_23, each hold a value from 0 to 13, the icon
	/// type range; 0 appears six times (positions 8, 11, 14, 17, 20, 23) and 13 only once.
	/// </summary>
	public	const	int	SMALLMARIO_LAYOUT_ICON_0			= 2;
	public	const	int	SMALLMARIO_LAYOUT_ICON_1			= 4;
	public	const	int	SMALLMARIO_LAYOUT_ICON_2			= 8;
	public	const	int	SMALLMARIO_LAYOUT_ICON_3			= 10;
	public	const	int	SMALLMARIO_LAYOUT_ICON_4			= 9;
	public	const	int	SMALLMARIO_LAYOUT_ICON_5			= 1;
	public	const	int	SMALLMARIO_LAYOUT_ICON_6			= 3;
	public	const	int	SMALLMARIO_LAYOUT_ICON_7			= 5;
	public	const	int	SMALLMARIO_LAYOUT_ICON_8			= 0;
	public	const	int	SMALLMARIO_LAYOUT_ICON_9			= 12;
	public	const	int	SMALLMARIO_LAYOUT_ICON_10			= 1;
	public	const	int	SMALLMARIO_LAYOUT_ICON_11			= 0;
	public	const	int	SMALLMARIO_LAYOUT_ICON_12			= 2;
	public	const	int	SMALLMARIO_LAYOUT_ICON_13			= 4;
	public	const	int	SMALLMARIO_LAYOUT_ICON_14			= 0;
	/// <summary>
	/// Position 15 holds 13, the JP icon type, and is the only position in this layout with that
	/// value.
	/// </summary>
	public	const	int	SMALLMARIO_LAYOUT_ICON_15			= 13;
	public	const	int	SMALLMARIO_LAYOUT_ICON_16			= 7;
	public	const	int	SMALLMARIO_LAYOUT_ICON_17			= 0;
	public	const	int	SMALLMARIO_LAYOUT_ICON_18			= 3;
	public	const	int	SMALLMARIO_LAYOUT_ICON_19			= 6;
	public	const	int	SMALLMARIO_LAYOUT_ICON_20			= 0;
	public	const	int	SMALLMARIO_LAYOUT_ICON_21			= 11;
	public	const	int	SMALLMARIO_LAYOUT_ICON_22			= 1;
	public	const	int	SMALLMARIO_LAYOUT_ICON_23			= 0;
	public	const	int	SMALLMARIO_LAYOUT_ICON_NUM			= 24;	//個数

	public	const	int	SMALLMARIO_LAYOUT_JP_INDEX			= 12;	//JPアイコン位置


	//--------------------------------------------------------------
	//ステート用定数
	//--------------------------------------------------------------
	//マリオ
	public	const	int	MIO_ACTION_WAIT						= 0;	//普通
	/// <summary>
	/// MIO action ids 0 to 5 form a set of their own; WAIT at 0 is what a zeroed action field
	/// selects.
	/// </summary>
	public	const	int	MIO_ACTION_WAKE_UP					= 1;	//起きる
	public	const	int	MIO_ACTION_YEAH						= 2;	//YEAH
	public	const	int	MIO_ACTION_WINK						= 3;	//片目ウィンク
	public	const	int	MIO_ACTION_EXPECT					= 4;	//期待待つ
	public	const	int	MIO_ACTION_CHEER						= 5;	//応援

	//レインボーライト
	public	const	int	RAINBOW_LIGHT_ACTION_HIDE			= 0;
	/// <summary>
	/// Rainbow light actions run 0 to 5: HIDE at 0 is the zero default, and the ANIT_ variants at 4
	/// and 5 follow SINGLE and DOUBLE at 2 and 3.
	/// </summary>
	public	const	int	RAINBOW_LIGHT_ACTION_SHINING			= 1;
	public	const	int	RAINBOW_LIGHT_ACTION_SINGLE			= 2;
	public	const	int	RAINBOW_LIGHT_ACTION_DOUBLE			= 3;
	public	const	int	RAINBOW_LIGHT_ACTION_ANIT_SINGLE		= 4;
	public	const	int	RAINBOW_LIGHT_ACTION_ANIT_DOUBLE		= 5;
	
	//背景
	public	const	int	BACKGROUND_ACTION_NONE				= 0;
	/// <summary>
	/// Only three background actions exist, 0 to 2; any other value matches none of them.
	/// </summary>
	public	const	int	BACKGROUND_ACTION_SMALL_WIN			= 1;
	public	const	int	BACKGROUND_ACTION_BIG_WIN			= 2;

	//--------------------------------------------------------------
	//サウンド用定数
	//--------------------------------------------------------------
	public const string SOUND_MO_LB_RUN					= "effect_slot_running";				//回る音
	/// <summary>
	/// Sounds here are string names rather than int ids, so a typo inside a string still compiles
	/// and only shows where the name is looked up.
	/// </summary>
	public const string SOUND_MO_LB_WIN					= "bonus_get_monay";					//当たった時の音
	public const string SOUND_MO_LB_SCATTER_START		= "effect_slot_shoot";					//スキャター発生
	public const string SOUND_MO_LB_TRAIN				= "effect_slot_train";					//トレイン発生
	public const string SOUND_MO_LB_LOSE				= "effect_slot_lose";					//外れの音
	public const string SOUND_MO_LB_SCATTER_END			= "effect_slot_specialstop";			//スキャター終了
	public const string SOUND_MO_LB_ONCEMORE			= "effect_slot_oncemore";				//EXTRA発生
	public const string SOUND_MO_LB_MIO					= "effect_slot_mario";					//マリオ発生

	/// <summary>
	/// The eight running sounds, RUN_1 to RUN_8, differ only in the trailing digit of their string
	/// names.
	/// </summary>
	public const string SOUND_MO2_LB_RUN_1				= "effect_run_1";						//回る音１
	public const string SOUND_MO2_LB_RUN_2				= "effect_run_2";						//回る音２
	public const string SOUND_MO2_LB_RUN_3				= "effect_run_3";						//回る音３
	public const string SOUND_MO2_LB_RUN_4				= "effect_run_4";						//回る音４
	public const string SOUND_MO2_LB_RUN_5				= "effect_run_5";						//回る音５
	public const string SOUND_MO2_LB_RUN_6				= "effect_run_6";						//回る音６
	public const string SOUND_MO2_LB_RUN_7				= "effect_run_7";						//回る音７
	public const string SOUND_MO2_LB_RUN_8				= "effect_run_8";						//回る音８
	public const string SOUND_MO2_LB_SLOT_WIN			= "effect_slot_win";					//スロットが勝った音
	public const string SOUND_MO2_LB_SLOT_TRAIN			= "effect_slot_win_train";				//スロットが勝った音・トレイン
	public const string SOUND_MO2_LB_SLOT_SCATTER		= "effect_slot_win_scatter";			//スロットが勝った音・スキャター
	public const string SOUND_MO2_LB_SLOT_JP			= "effect_slot_win_jp";					//スロットが勝った音・JP
	/// <summary>
	/// MUSIC_MO2_LB_TRAIN is the one MUSIC_ name in this block; every other name starts with
	/// SOUND_.
	/// </summary>
	public const string MUSIC_MO2_LB_TRAIN				= "music_slot_train";					//トレインのBGM

	public const string SOUND_MO3_GAMBLE_LOSE			= "mu_wg_lose";							//負け音
	public const string SOUND_MO3_GAMBLE_WIN			= "mu_wg_win";							//勝ち音




	//--------------------------------------------------------------
	//各間隔定数
	//--------------------------------------------------------------
	//オートSPIN、当たった後のボタン間隔（フレーム数）
	public	const	int	FRAME_DO_AUTO_SPIN_AFTER_WIN			= 60;

	//オートSPIN、外れた後のボタン間隔（フレーム数）
	public	const	int	FRAME_DO_AUTO_SPIN_AFTER_NO_WIN		= 60;

	//--------------------------------------------------------------
	//小瑪利2用
	public const int	SMALLMARIO2_LAYOUT_ICON_0			= 2;
	/// <summary>
	/// This second layout also has 24 positions with values in the icon type range 0 to 13, and it
	/// matches the first layout position by position except at 15.
	/// </summary>
	public const int	SMALLMARIO2_LAYOUT_ICON_1			= 4;
	public const int	SMALLMARIO2_LAYOUT_ICON_2			= 8;
	public const int	SMALLMARIO2_LAYOUT_ICON_3			= 10;
	public const int	SMALLMARIO2_LAYOUT_ICON_4			= 9;
	public const int	SMALLMARIO2_LAYOUT_ICON_5			= 1;
	public const int	SMALLMARIO2_LAYOUT_ICON_6			= 3;
	public const int	SMALLMARIO2_LAYOUT_ICON_7			= 5;
	public const int	SMALLMARIO2_LAYOUT_ICON_8			= 0;
	public const int	SMALLMARIO2_LAYOUT_ICON_9			= 12;
	public const int	SMALLMARIO2_LAYOUT_ICON_10			= 1;
	public const int	SMALLMARIO2_LAYOUT_ICON_11			= 0;
	public const int	SMALLMARIO2_LAYOUT_ICON_12			= 2;
	public const int	SMALLMARIO2_LAYOUT_ICON_13			= 4;
	public const int	SMALLMARIO2_LAYOUT_ICON_14			= 0;
	/// <summary>
	/// Position 15 holds 1 here instead of 13, so no position in this layout holds the JP value 13.
	/// </summary>
	public const int	SMALLMARIO2_LAYOUT_ICON_15			= 1;
	public const int	SMALLMARIO2_LAYOUT_ICON_16			= 7;
	public const int	SMALLMARIO2_LAYOUT_ICON_17			= 0;
	public const int	SMALLMARIO2_LAYOUT_ICON_18			= 3;
	public const int	SMALLMARIO2_LAYOUT_ICON_19			= 6;
	public const int	SMALLMARIO2_LAYOUT_ICON_20			= 0;
	public const int	SMALLMARIO2_LAYOUT_ICON_21			= 11;
	public const int	SMALLMARIO2_LAYOUT_ICON_22			= 1;
	public const int	SMALLMARIO2_LAYOUT_ICON_23			= 0;
	public const int	SMALLMARIO2_LAYOUT_ICON_NUM			= 24;	//個数

	/// <summary>
	/// The JP index stays 12, the same value as in the first layout.
	/// </summary>
	public const int	SMALLMARIO2_LAYOUT_JP_INDEX			= 12;	//JPアイコン位置

	/// <summary>
	/// Slot icon ids 0 to 13 use the same numbering as SMALLMARIO_ICON_TYPE 0 to 13, so values
	/// compare across the two sets; unlike that set, there is no NONE entry.
	/// </summary>
	public const int	SMALLMARIO2_SLOT_ICON_0				= 0;	//0
	public const int	SMALLMARIO2_SLOT_ICON_1				= 1;	//1
	public const int	SMALLMARIO2_SLOT_ICON_2				= 2;	//2
	public const int	SMALLMARIO2_SLOT_ICON_3				= 3;	//3
	public const int	SMALLMARIO2_SLOT_ICON_4				= 4;	//4
	public const int	SMALLMARIO2_SLOT_ICON_5				= 5;	//5
	public const int	SMALLMARIO2_SLOT_ICON_6				= 6;	//6
	public const int	SMALLMARIO2_SLOT_ICON_7				= 7;	//7
	public const int	SMALLMARIO2_SLOT_ICON_8				= 8;	//8
	public const int	SMALLMARIO2_SLOT_ICON_9				= 9;	//9
	public const int	SMALLMARIO2_SLOT_ICON_10			= 10;	//10
	public const int	SMALLMARIO2_SLOT_ICON_11			= 11;	//EXTRA(左)
	public const int	SMALLMARIO2_SLOT_ICON_12			= 12;	//EXTRA(右)
	public const int	SMALLMARIO2_SLOT_ICON_13			= 13;	//JP
	public const int	SMALLMARIO2_SLOT_ICON_NUM			= 14;	//個数

	/// <summary>
	/// There are three slots; SLOT_ICON_NUM 14 above counts icons, not slots.
	/// </summary>
	public const int	SMALLMARIO2_SLOT_NUM				= 3;	//スロット数

	//--------------------------------------------------------------
	//小瑪利_系統②
	//--------------------------------------------------------------
	//レイアウト
	public const int SMALLMARIO3_LAYOUT_INDEX_MID          = 101;
	/// <summary>
	/// Layout indexes start at 101, above the 0 to 23 layout positions and the 0 to 13 icon values,
	/// so they never equal either.
	/// </summary>
	public const int SMALLMARIO3_LAYOUT_INDEX_SMALL        = 102;
	public const int SMALLMARIO3_LAYOUT_INDEX_BIG          = 103;

	//最大BETサイズ
	public const int SMALLMARIO3_MAX_BET_SIZE              = 8;

	//エフェクトタイプ
	public const int SMALLMARIO3_EFFECT_TYPE_SCATTER       = 1;      //スキャターエフェクト
	public const int SMALLMARIO3_EFFECT_TYPE_TRAIN         = 2;      //トレインエフェクト

	//抽選結果タイプ
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_NONE           = 0;      //初期状態
	/// <summary>
	/// Result types are sequential from 0 to 11; MAX equals GAMBLE's 11 rather than a count, so a
	/// loop over all types needs &lt;= MAX and an array indexed by type needs MAX + 1 = 12 slots.
	/// </summary>
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_NORMAL         = 1;      //ノーマル抽選
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_CHANCE         = 2;      //ノーマルから大当たり抽選アニメ
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_DESTINY        = 3;      //大当たり確定アニメ
	/// <summary>
	/// Free game uses START, body and END as 4 to 6, train uses START and body as 7 and 8, and JP
	/// uses START 9 and JP 10.
	/// </summary>
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_FREELIGHT_START= 4;      //フリーゲーム開始
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_FREELIGHT      = 5;      //フリーゲーム抽選
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_FREELIGHT_END  = 6;      //フリーゲーム終了
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_TRAIN_START    = 7;      //トレイン開始
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_TRAIN          = 8;      //トレイン抽選
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_JP_START       = 9;      //JP開始
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_JP             = 10;     //JP演出
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_GAMBLE         = 11;     //ギャンブル演出
	public const int SMALLMARIO3_SPIN_RESULT_TYPE_MAX            = 11;     //最大値


	//演出関連定数
	public const float SMALLMARIO3_HOTWEEN_MOVE_TIME_1          = 0.3f;
	public const float SMALLMARIO3_HOTWEEN_MOVE_TIME_2          = 1.0f;
	public const float SMALLMARIO3_HOTWEEN_MOVE_TIME_3          = 0.3f;
	/// <summary>
	/// The three move times sum to TOTAL: 0.3 + 1.0 + 0.3 = 1.6; TOTAL is a literal, not computed,
	/// so changing a step time needs TOTAL updated by hand.
	/// </summary>
	public const float SMALLMARIO3_HOTWEEN_MOVE_TIME_TOTAL      = 1.6f;

	//位置座標定数
	public const int SMALLMARIO3_EFFECT_BEGIN_POS_X           = -1600;        //演出開始位置
	/// <summary>
	/// Begin and end X are mirror values, -1600 and 1600, with the show position between them: 1435
	/// from the start and 1765 from the end.
	/// </summary>
	public const int SMALLMARIO3_EFFECT_SHOW_POS_X            = -165;         //演出中間位置
	public const int SMALLMARIO3_EFFECT_END_POS_X             = 1600;         //演出終了位置

	public const int SMALLMARIO3_ODD_RUNTIME                   = 15;

	public const int SMALLMARIO3_FREELIGHT_BEGIN               = 1;

	//初期BET数の最低プレイ時間
	public const int SMALLMARIO3_PLAY_TIME_FOR_DEFAULT_BET     = 600;          //600秒（10分）

	public const int SMALLMARIO3_SAFE_MONEY_TOTALBET_RATIO     = 900;

	//初期化
	public DefMario() {
	}

	/// <summary>
	/// Returns a new DefMario on every call; the class holds only constants, so no instance carries
	/// state of its own.
	/// </summary>
	public static DefMario tempDefMario() {
		return new DefMario();
	}
}
