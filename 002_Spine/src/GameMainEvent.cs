/// <summary>
/// Game state notifications of the nine-square control, sent through GameStateSubject with the
/// GameStateSubject kinds that its observers handle.
/// </summary>
public enum GameMainEvent
{
    /// <summary>
    /// Several members share codes with NotifyKind and GameStateNoty; for example, this one and
    /// GameStateNoty.FIRST_SPIN are both NotifyKind_Spin.
    /// </summary>
    StateNineSquare__SpinAck = GameStateSubject.NotifyKind_Spin,
    StateNineSquare_DECISION = GameStateSubject.NotifyKind_Gamble,
    StateNineSquare__FreeSpinAck = GameStateSubject.NotifyKind_FreeSpin,
    StateNineSquareNeBonusAck = GameStateSubject.NotifyKind_BonusGame,
    StateNineSquare_ENTERLEG_SHOW = GameStateSubject.NotifyKind_EnterGamble,
    apiNineSquare__Stop_Column = GameStateSubject.NotifyKind_ColumnStop,
    /// <summary>
    /// The formula table state uses the plain Idle code.
    /// </summary>
    StateNineSquare_FORMULA_TABLE = GameStateSubject.NotifyKind_Idle,
    StateNineSquare_FEVER_END = GameStateSubject.NotifyKind_FeverEnd,
    /// <summary>
    /// The quick click uses SpinStop, the same code as NotifyKind_SpinStop.
    /// </summary>
    StateNineSquare_Quick_OnClick = GameStateSubject.NotifyKind_SpinStop,
    /// <summary>
    /// From here on the wager members match NotifyKind's wager codes; for example, this one equals
    /// NotifyKind_showwagerBtnAndPrompt.
    /// </summary>
    Wager_WAGER_READY_4_CHOICE = GameStateSubject.NotifyKind_IDELWager,
    wager_ENTER_SHOW = GameStateSubject.NotifyKind_EnterWager,
    Wager_WAGER_ING = GameStateSubject.NotifyKind_PlayWager,
    wager_COLLECTBANK_SHOW = GameStateSubject.NotifyKind_CollectWager,
    Wager_WAGER_OTHER = GameStateSubject.NotifyKind_Wager_Other_Round,
    Wager_COLLECTBANK_OtherShow = GameStateSubject.NotifyKind_Other_CollectWager,
    StateNineSquare_Update_JPAmount = GameStateSubject.NotifyKind_MACHINE_JACKPOT_UPDATE,
}
