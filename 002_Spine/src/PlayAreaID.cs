/// <summary>
/// Play areas of news items that are shown whatever the player's locale tempo.
/// </summary>
public enum PlayAreaID
{
	MACHINE_SNOW_HIGH = 1,
	MACHINE_HELL_HIGH,
	MACHINE_HEAVEN_HIGH,
	MACHINE_HEAVEN_AND_HELL_HIGH,
	MACHINE_WOLF_HIGH,
	MACHINE_GOLD_PIGGY_HIGH,
	MACHINE_FOGYEAR_HIGH,
	MACHINE_RED_WHITE_HIGH,
	MACHINE_RUBYSLIPPER_HIGH,
	LOTTERY = 10,	// the lottery's news carries its draw time in seconds (cs_main.onUpdateNews)
	MACHINE_RUBYSLIPPER_HIGH_2,
	VIP_MACHINE_SNOW,
	VIP_MACHINE_HELL,
	VIP_MACHINE_HEAVEN,
	VIP_MACHINE_HEAVEN_AND_HELL,
	MACHINE_JACKPOT,
	HORSERACE_ODDS,
}
