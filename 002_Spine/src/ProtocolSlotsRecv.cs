/// <summary>
/// Names the slot-game message codes on the receiving side as int constants from 0 to 32, covering
/// spin, free spin, combo and multi spin, bonus game, gamble and wager flows, jackpot updates and
/// nine-square column events.
/// </summary>
public class ProtocolSlotsRecv
{
	public const int GAMEPRT_SLOTS_NONE = 0 ;
	public const int GAMEPRT_SLOTS_JOIN_GAME_RESPONSE = 1;
	public const int GAMEPRT_SLOTS_REQUIRE = 2;
	/// <summary>
	/// Each of these spin kinds has a separate FAST code: 3 and 16, 4 and 17, 18 and 19, 20 and 21,
	/// 29 and 30.
	/// </summary>
	public const int GAMEPRT_SLOTS_MACHINE_SPIN = 3;
	public const int GAMEPRT_SLOTS_MACHINE_FREE_SPIN = 4;
	public const int GAMEPRT_SLOTS_MACHINE_BONUS_GAME = 5;
	public const int GAMEPRT_SLOTS_MACHINE_IDLE = 6 ;
	/// <summary>
	/// Gamble codes 7 to 10 cover the decision, enter, play and collect-bank steps. The wager codes
	/// 23 to 27 repeat that pattern, with an extra select step at 26.
	/// </summary>
	public const int GAMEPRT_SLOTS_MACHINE_GAMBLE_DECISION = 7;
	public const int GMAEPRT_SLOTS_MACHINE_ENTER_GAMBLE =8;
	public const int GAMEPRT_SLOTS_MACHINE_GAMBLE = 9;
	public const int GAMEPRT_SLOTS_MACHINE_COLLECT_GAMBLE_BANK = 10;
	public const int GAMEPRT_SLOTS_MACHINE_FREE_SPIN_END = 11;
	public const int GAMEPRT_SLOTS_UPDATE_JACKPOT_COINS = 12;
	public const int GAMEPRT_SLOTS_MACHINE_BONUS_GAME_END = 13;
	public const int GAMEPRT_NINESQUARE_STOP_COLUMN = 14;
	public const int GAMEPRT_NINESQUARE_UPDATE_FEVER = 15;
	public const int GAMEPRT_SLOTS_MACHINE_SPIN_FAST = 16;
	public const int GAMEPRT_SLOTS_MACHINE_FREE_SPIN_FAST = 17;
	public const int GAMEPRT_SLOTS_MACHINE_COMBO_SPIN = 18;
	public const int GAMEPRT_SLOTS_MACHINE_COMBO_SPIN_FAST = 19;
	public const int GAMEPRT_SLOTS_MACHINE_FREE_COMBO_SPIN = 20;
	public const int GAMEPRT_SLOTS_MACHINE_FREE_COMBO_SPIN_FAST = 21;
	public const int GAMEPRT_SLOTS_MACHINE_FREE_SPIN_GAME = 22;
	public const int GAMEPRT_SLOTS_MACHINE_WAGER_DECISION = 23;
	public const int GAMEPRT_SLOTS_MACHINE_ENTER_WAGER = 24;
	public const int GAMEPRT_SLOTS_MACHINE_WAGER = 25;
    public const int GAMEPRT_SLOTS_MACHINE_SELECT_WAGER = 26;
    public const int GAMEPRT_SLOTS_MACHINE_COLLECT_WAGER_BANK = 27;
    public const int GAMEPRT_SLOTS_UPDATE_MACHINEJP_COINS = 28;
    public const int GAMEPRT_SLOTS_MACHINE_MULTI_SPIN = 29;
    public const int GAMEPRT_SLOTS_MACHINE_MULTI_SPIN_FAST = 30;
    public const int GAMEPRT_SLOTS_MACHINE_WAIT_WHEEL_SPIN_FAST = 31;
    public const int GAMEPRT_PROB_SLOTS_BET_JP_WIN_RATE = 32;
    

} // ProtocolSlotsRecv
