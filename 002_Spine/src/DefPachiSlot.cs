/*
 * Groups the pachislot constants: the seat limit, action type codes, event codes, reward codes,
 * machine phase codes, roommate event kinds, audio clip names and an icon id set. The only import
 * supplies the String alias that the audio class uses. Every value is a compile-time constant
 * except ICON, which is a static array.
 */
using System;

////+= ===========================================================================
/// Pachislot Game defines.
////+= ===========================================================================



class DefPachiSlot
{
    /// <summary>
    /// As a const, any test on it is fixed at compile time, so code guarded by a true check cannot
    /// run while it stays false.
    /// </summary>
    public const bool IS_TEST = false;
	public const int  MAX_SEAT_NUM = 5;

	/// <summary>
	/// Action codes jump from 4 to 9, and no constant here takes the values 5 to 8.
	/// </summary>
	public const int  PACHISLOT_ACT_TYPE_JOIN_GAME       = 1;
	public const int  PACHISLOT_ACT_TYPE_SITDOWN         = 2;
	public const int  PACHISLOT_ACT_TYPE_STAND_UP        = 3;
	public const int  PACHISLOT_ACT_TYPE_FINISH_SPIN     = 4;   
	public const int  PACHISLOT_ACT_TYPE_REQUEST_NEXT_STATE = 9;
	
 	/// <summary>
 	/// These two keys differ in form (Movie against Video, different casing), so each has to be
 	/// used exactly as written.
 	/// </summary>
 	public const string PACHISLOTMOVIEDATA               =  "pachislotMovieData";
	public const string PACHISLOTMOVIEVER				 =  "pachiSlotVideoVer";
};

class DefPachiSlotEvent
{
	public const int NON = 0; 
    public const int  SPINTOEND = 1;  //Spine播放完畢
    public const int  AT = 2;  //特定類別中獎判斷並動作
    public const int  BIGSPIN = 3;  //大數字表演結束等待中獎圖出現 
	public const int  SPEVENT_SP_RECORD = 4;  //特殊圖中獎判斷並動作
    public const int  JP = 4;
	public const int  SPIECALICON = 5; //第四個圖表演
};

class DefPachiSlotReward
{
	//Reward Code
	public const int PACHISLOT_REWARD_NO_NONE = 0;
	/// <summary>
	/// Reward codes run without gaps from 0 to 13: bonus games take 7 to 9 and the JP kinds take 10
	/// to 13.
	/// </summary>
	public const int PACHISLOT_REWARD_NO_SCATTER  = 1;  //通常
    public const int PACHISLOT_REWARD_NO_NORMAL1  = 2;
    public const int PACHISLOT_REWARD_NO_NORMAL2  = 3;
	public const int PACHISLOT_REWARD_NO_NORMAL3  = 4;
	public const int PACHISLOT_REWARD_NO_NORMAL9  = 5;
	public const int PACHISLOT_REWARD_NO_NORMAL10 = 6;
	public const int PACHISLOT_REWARD_NO_BONUS1   = 7;	//BONUS GAME
	public const int PACHISLOT_REWARD_NO_BONUS2   = 8;	//BONUS GAME
	public const int PACHISLOT_REWARD_NO_BONUS3   = 9;	//BONUS GAME
	public const int PACHISLOT_REWARD_NO_JP       = 10; //   JP
	public const int PACHISLOT_REWARD_NO_TABLE_JP = 11; 
	public const int PACHISLOT_REWARD_NO_BET_JP   = 12;
	public const int PACHISLOT_REWARD_NO_HIDDEN_JP = 13; //隱藏的JP
};

class DefPachiSlotServerState
{
	 /// <summary>
	 /// Phases run 0 to 9; the regular bonus has an enter check (4), the bonus itself (5) and an
	 /// end check (6), while the super bonus has only an enter check (7) and the bonus (8).
	 /// </summary>
	 public const int PACHISLOT_MACHINE_PHASE_OPENING                     = 0;  // GAME 開機
	 public const int PACHISLOT_MACHINE_PHASE_NORMAL                      = 1;  // GAME 通常
	 public const int PACHISLOT_MACHINE_PHASE_INTERLUDE                   = 2;  // 中間態
	 public const int PACHISLOT_MACHINE_PHASE_SMALL_CHANCE                = 3;  // 小役成立
	 public const int PACHISLOT_MACHINE_PHASE_REGULAR_BONUS_ENTER_CHECK   = 4;  // REGULAR BONUS進入演出
	 public const int PACHISLOT_MACHINE_PHASE_REGULAR_BONUS               = 5;  // REGULAR BONUS
	 public const int PACHISLOT_MACHINE_PHASE_REGULAR_BONUS_END_CHECK     = 6;  // REGULAR BONUS 終了確認 (賠付)
	 public const int PACHISLOT_MACHINE_PHASE_SUPER_BONUS_ENTER_CHECK   = 7;  //SUPER BONUS進入
	 public const int PACHISLOT_MACHINE_PHASE_SUPER_BONUS               = 8;  //SUPER BONUS
	 public const int PACHISLOT_MACHINE_PHASE_SPECIAL_PLAY              = 9; //特別Game 
};

//其他玩家的中獎類別
class DefPachiSlotOtherReward
{
   /// <summary>
   /// Roommate event kinds 0 to 3 follow the same order as the regular bonus, super bonus and JP
   /// phases of the player's own machine.
   /// </summary>
   public const int PACHISLOT_ROOMMATE_EVENT_NONE = 0;     //常規
   public const int PACHISLOT_ROOMMATE_EVENT_REGULAR_BONUS = 1; //Regular Bonus
   public const int PACHISLOT_ROOMMATE_EVENT_SUPER_BONUS = 2;   // Super Bonus
   public const int PACHISLOT_ROOMMATE_EVENT_JP = 3;   //JP
};

class AudioDefPachiSlot
{
    /// <summary>
    /// The values are clip names given as text, and the ONE to SIX constant names do not reflect
    /// which clip each one is.
    /// </summary>
    public const String SOUND_ONE = "au_ge_01"; 
    public const String SOUND_TWO = "au_ge_16";

    public const String SOUND_THREE = "au_sl_01";
	public const String SOUND_FOUR  = "au_ge_05";
	public const String SOUND_FIVE  = "au_sl_02";
	public const String SOUND_SIX  = "au_sl_xy_s03";   
        
	public const String MUSIC_OPENING = "music_opening";
	public const String MUSIC_ST_1 = "music_st_1";
	public const String MUSIC_BONUS = "music_bonus";	
	public const String MUSIC_SBONUS = "music_sbonus";
};


class DefPachiSlotOnlyOne
{ 
    /// <summary>
    /// Six icon ids, with 3, 4 and 5 absent; readonly stops the array from being replaced but does
    /// not stop its elements from being changed.
    /// </summary>
    public static readonly int[] ICON = { 2,6,7,8,9,10 };
};
