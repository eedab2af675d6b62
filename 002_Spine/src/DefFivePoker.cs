////+= ===========================================================================
///|  This file is Five Poker game defines
////+= ===========================================================================

class DefFivePoker
{
	public const int MAXSEATNUM       		= 5;
	public const int PRECESS_COOLDOWN = 30;

	/// <summary>
	/// The auto-spin waits are plain integer counts that vary with the outcome, e.g. 150 after a
	/// round with no win against 40 after a win.
	/// </summary>
	public const int FRAME_DO_AUTO_SPIN_BEGIN   = 35; 
	public const int FRAME_DO_AUTO_SPIN_AFTER_WIN = 40;
	public const int FRAME_DO_AUTO_SPIN_AFTER_BONUS = 15;
	public const int FRAME_DO_AUTO_SPIN_AFTER_NO_WIN  = 150; 
	public const int FRAME_DO_AUTO_SPIN_BEGIN_WIN   = 175; 
	public const int FRAME_DO_AUTO_SPIN_NO_WIN  = 75; 
	public const int FRAME_DO_AUTO_SPIN_HOLD_NO_WIN = 50;
	public const int FRAME_DO_AUTO_SPIN_LITTLE_BEGIN_WIN = 95;
	
	public const int  FRAME_BIG_WIN_CONG_DELAY = 50;
	public const int  FRAME_JACKPOT_CONG_DELAY = 50;

	/// <summary>
	/// The four round-end codes 0 to 3 share one value space, so each has to stay distinct from the
	/// others.
	/// </summary>
	public const int GAMEEND = 0;
	public const int BOUNSGAMEEND = 1;
	public const int GAMBLEEND = 2;
	public const int REWARDEND = 3;

	public const int CARDVISIBLE = 5;

	public const float ANI_TIME_DEAL_CARD = 0.5f;
	public const float ANI_TIME_REMOVE_CARD = 0.4f;

	/// <summary>
	/// Gamble results start at 1, and no code here uses 0; W_MAX (4) is kept apart from the plain W
	/// (3).
	/// </summary>
	public const int EGAMBLE_RESULT_GAMBLE_L = 1;
	public const int EGAMBLE_RESULT_GAMBLE_D = 2;
	public const int EGAMBLE_RESULT_GAMBLE_W = 3;
	public const int EGAMBLE_RESULT_GAMBLE_W_MAX = 4;
};

class DefFivePokerReward
{
	/// <summary>
	/// Hand codes rise as the hand weakens, from 3 for a royal flush to 13 for no hand; BonusGame
	/// stands apart at 30.
	/// </summary>
	public const int Royal_Flush = 3;
	public const int Five_Of_A_Kind = 4;
	public const int Straight_Flush = 5;
	public const int Four_Of_A_Kind = 6;
	public const int Full_House = 7;
	public const int Flush = 8;
	public const int Straight = 9;
	public const int Three_Of_A_Kind = 10;
	public const int Two_Pair = 11;
	public const int One_Pair = 12;
	public const int None = 13;
	public const int BonusGame = 30;
};

class AudioDefFivePoker
{
	public const int SOUND_DEALCARD = 1;
	public const int SOUND_COLLOECTCARD = 2;
	public const int SOUND_FILPCARD = 3;
	public const int SOUND_GE_BTN = 4;
	public const int SOUND_HOLDCARD = 5;
	public const int SOUND_PEEKCARD = 6;
	public const int SOUND_DICEHITFLOOR = 7;
	public const int SOUND_DICEHITTABLE = 8;
	public const int SOUND_DICECALLBACK = 9;
	public const int SOUND_FORTUNEORCHANGE = 10;
	public const int SOUND_JP = 11;	
	
	/// <summary>
	/// Music ids start at 50, clear of the sound effect ids 1 to 11.
	/// </summary>
	public const int MUSIC_GAMBLE = 50;	 
}
