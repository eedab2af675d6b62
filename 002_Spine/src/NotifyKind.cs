/// <summary>
/// GameStateSubject codes under the names the nine-square, Super Eight and other menus use. Codes
/// that GameStateSubject already declares are taken from it; the rest continue from 4200.
/// </summary>
public class NotifyKind
{
    /// <summary>
    /// Each alias equals its GameStateSubject code at compile time, so either name can be sent or
    /// compared in place of the other.
    /// </summary>
    public const int NotifyKind_SpinFinish = GameStateSubject.NotifyKind_SpinFinish;
    public const int NotifyKind_Idle = GameStateSubject.NotifyKind_Idle;
    public const int NotifyKind_Spin = GameStateSubject.NotifyKind_Spin;
    public const int NotifyKind_Gamble = GameStateSubject.NotifyKind_Gamble;
    public const int NotifyKind_FreeSpin = GameStateSubject.NotifyKind_FreeSpin;
    public const int NotifyKind_BonusGame = GameStateSubject.NotifyKind_BonusGame;
    public const int NotifyKind_BigWin = GameStateSubject.NotifyKind_BigWin;
    public const int NotifyKind_Jackpot = GameStateSubject.NotifyKind_Jackpot;
    public const int NotifyKind_MegaWin = GameStateSubject.NotifyKind_MegaWin;
    public const int NotifyKind_SpinStop = GameStateSubject.NotifyKind_SpinStop;
    /// <summary>
    /// FeverBegin and Fever share the FeverAnim code, so a handler cannot tell them apart by code
    /// alone.
    /// </summary>
    public const int NotifyKind_FeverBegin = GameStateSubject.NotifyKind_FeverAnim;
    public const int NotifyKind_Fever = GameStateSubject.NotifyKind_FeverAnim;        // seat, fever type, plate
    public const int NotifyKind_FeverEnd = GameStateSubject.NotifyKind_FeverEnd;
    /// <summary>
    /// ShowFever uses the Full code, the same value as GameStateNoty.START_FULL.
    /// </summary>
    public const int NotifyKind_ShowFever = GameStateSubject.NotifyKind_Full;          // seat
    /// <summary>
    /// This has the same code as DefSubject.SLOT_NINESQUARE_HIDE_OVERALL_EFFECT.
    /// </summary>
    public const int NotifyKind_SlotOverallBgActive = GameStateSubject.NotifyKind_Slot_Overall_FullAnimEnd;
    /// <summary>
    /// Equals GameEvent.SLOT_SHOW_OVERALL_ANIM and GameStateNoty.START_RESULT.
    /// </summary>
    public const int PLAY_OVERALL_PRIZE = GameStateSubject.NotifyKind_Overall;
    public const int NotifyKind_GPRespin = GameStateSubject.NotifyKind_Respin;
    /// <summary>
    /// The GP jackpot prize uses the machine jackpot update code, which is also
    /// MarioDefine.MARIO_SET_JP.
    /// </summary>
    public const int NotifyKind_GPSetJPPrize = GameStateSubject.NotifyKind_MACHINE_JACKPOT_UPDATE;
    /// <summary>
    /// The three icon animations map 1 to the grand, 2 to the major and 3 to the minor win
    /// backdrop.
    /// </summary>
    public const int NotifyKind_GPPlayIconAni1 = GameStateSubject.NotifyKind_ShowGrandWinBgAni;
    public const int NotifyKind_GPPlayIconAni2 = GameStateSubject.NotifyKind_ShowMajorWinBgAni;
    public const int NotifyKind_GPPlayIconAni3 = GameStateSubject.NotifyKind_ShowMinorWinBgAni;

    // Wager game of Super Eight.
    public const int NotifyKind_showwagerBtnAndPrompt = GameStateSubject.NotifyKind_IDELWager;
    /// <summary>
    /// This is the enter wager code, the same as GameMainEvent.wager_ENTER_SHOW.
    /// </summary>
    public const int NotifyKind_initWagerMenu = GameStateSubject.NotifyKind_EnterWager;      // gamble bank
    public const int NotifyKind_systerSelectWagerIndex = GameStateSubject.NotifyKind_Auto_SelectWager;
    /// <summary>
    /// closeWagerMenu is bound to PlayWager and wagerMenuClose to CollectWager, so the two closing
    /// names carry different codes.
    /// </summary>
    public const int NotifyKind_closeWagerMenu = GameStateSubject.NotifyKind_PlayWager;
    public const int NotifyKind_wagerMenuClose = GameStateSubject.NotifyKind_CollectWager;
    public const int NotifyKind_wagerGet = GameStateSubject.NotifyKind_KanBan;
    public const int NotifyKind_shareWagerWin = GameStateSubject.NotifyKind_KanBanOther;     // seat, win
    public const int NotifyKind_wagerRound = GameStateSubject.NotifyKind_Wager_Other_Round;  // seat, round
    public const int NotifyKind_AddGold = GameStateSubject.NotifyKind_Other_CollectWager;    // seat, gold
    /// <summary>
    /// These two equal DefSubject's SUPEREIGHT_AUTO_WAGER and SUPEREIGHT_AUTO_STAR_WAGER.
    /// </summary>
    public const int NotifyKind_hideGambleBtn = GameStateSubject.NotifyKind_AUTO_ENTER_WAGER;
    public const int NotifyKind_slot_WagerSpinbtn = GameStateSubject.NotifyKind_AUTO_WAGER;
    public const int NotifyKind_wagerActive = GameStateSubject.NotifyKind_S8_WAGER_BTN_SHOW;
    public const int NotifyKind_wagerRunBtnActive = GameStateSubject.NotifyKind_S8_INWAGER_BTN_SHOW;

    /// <summary>
    /// From here on the codes are literals counting up by one from 4200 to 4216, so a new code
    /// would take 4217, provided nothing else uses it. RoundOver is also DefSubject's
    /// SUPEREIGHT_LOCK_SPIN_BUTTON_ONLY.
    /// </summary>
    public const int NotifyKind_RoundOver = 4200;                 // seat
    public const int NotifyKind_GambleDoubleGame = 4201;
    public const int NotifyKind_BgObjActive = 4202;               // black backdrop on or off
    public const int NotifyKind_PanaSpin = 4203;
    public const int NotifyKind_ChansingWinSpin = 4204;
    public const int NotifyKind_ResultXmlData = 4205;
    public const int NotifyKind_carshAutoSpinStop = 4206;
    public const int NotifyKind_NotifyKind_BonusMachine_WinEpicNum = 4207;
    public const int NotifyKind_AskBreakError = 4208;
    public const int NotifyKind_Bet1000TimesOrAbove = 4209;
    public const int onSvr_doMachineJpWinRate = 4210;             // jackpot amounts per level
    public const int onSlot_doSetBetScore = 4211;
    public const int onSlot_doMultiplyBet = 4212;
    public const int onTableInfo_action = 4213;
    public const int onSlot_collectionSpinEnd = 4214;             // spin times, income
    public const int onSlot_doShowWinScore = 4215;                // seat, win
    public const int STATE_COLLECT_OUT = 4216;
}
