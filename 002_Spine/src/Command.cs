/// <summary>
/// Game control response ids of the nine-square machines; the values are ProtocolSlotsRecv's.
/// </summary>
public enum Command
{
    /// <summary>
    /// Every member takes its number from ProtocolSlotsRecv, so casting a received id to Command
    /// gives a named member only when the id is one of these.
    /// </summary>
    onJoinGameResponse = ProtocolSlotsRecv.GAMEPRT_SLOTS_JOIN_GAME_RESPONSE,
    onRequire = ProtocolSlotsRecv.GAMEPRT_SLOTS_REQUIRE,
    DoMachineSpin = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SPIN,
    DoMachineFreeSpin = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_FREE_SPIN,
    DoMachineBellBonus = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_BONUS_GAME,
    DoMachineIdle = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_IDLE,
    DoMachineGambleDecision = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_GAMBLE_DECISION,
    DoMachineEnterGamble = ProtocolSlotsRecv.GMAEPRT_SLOTS_MACHINE_ENTER_GAMBLE,
    DoMachineGamble = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_GAMBLE,
    DoMachineCollectGambleBank = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_COLLECT_GAMBLE_BANK,
    DoMachineFreeSpinEnd = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_FREE_SPIN_END,
    UpdateJackpotCoins = ProtocolSlotsRecv.GAMEPRT_SLOTS_UPDATE_JACKPOT_COINS,
    DoMachineBonusGameEnd = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_BONUS_GAME_END,
    /// <summary>
    /// The column stop and fever update are the only members from the NINESQUARE group of ids; all
    /// the others come from the SLOTS group.
    /// </summary>
    DoNineSquare__Stop_Column = ProtocolSlotsRecv.GAMEPRT_NINESQUARE_STOP_COLUMN,
    DoNineSquare__Update_Fever = ProtocolSlotsRecv.GAMEPRT_NINESQUARE_UPDATE_FEVER,
    /// <summary>
    /// The wager members mirror the gamble ones above (decision, enter, play, collect bank), each
    /// with its own protocol id.
    /// </summary>
    DoMachineWagerDecision = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_WAGER_DECISION,
    DoMachineEnterWager = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_ENTER_WAGER,
    DoMachineWager = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_WAGER,
    DoSelectWager = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_SELECT_WAGER,
    DoMachineCollectWagerBank = ProtocolSlotsRecv.GAMEPRT_SLOTS_MACHINE_COLLECT_WAGER_BANK,
    /// <summary>
    /// The member is named for showing machine jackpot info, but its value is the update machine
    /// jackpot coins id.
    /// </summary>
    DoShowMachineJpInfo = ProtocolSlotsRecv.GAMEPRT_SLOTS_UPDATE_MACHINEJP_COINS,
}
