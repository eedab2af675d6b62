/// <summary>
/// 所有版面會出現WinShowInfo的秒數
/// </summary>
class DefWinShowInfo
{
    /// <summary>
    /// Values are in seconds; jackpot and machine jackpot share 15, while big and small wins share
    /// 5.
    /// </summary>
    public const int MEGA_SHOW_TIME         = 10;
    public const int JACKPOT_SHOW_TIME      = 15;
    public const int MACHINE_JACKPOT_SHOW_TIME = 15;
    public const int BIG_WIN_SHOW_TIME      = 5;
    public const int SMALL_WIN_SHOW_TIME    = 5;
	public const int PACHISLOT_JACKPOT_SHOW_TIME = 6;
    public const int WHEEL_CARNIVAL_COIN_SHOW_TIME = 5;
}
