/// <summary>
/// Game mode ids run 0 to 13 with no gaps. Slot is 0, so an unset int field reads as a slot game.
/// </summary>
public class DefGameControlType
{
    /// <summary>
    /// 拉霸-0
    /// </summary>
    public const int Slot = 0;

    /// <summary>
    /// 九宮格/刮刮奬-1
    /// </summary>
    public const int NineSquare = 1;

    /// <summary>
    /// 跳跳馬力歐-2
    /// </summary>
    public const int Mario = 2;

    /// <summary>
    /// 21點-3
    /// </summary>
    public const int BlackJack = 3;

    /// <summary>
    /// 輪盤-4
    /// </summary>
    public const int Roulette = 4;

    /// <summary>
    /// 5PK-5
    /// </summary>
    public const int FivePK = 5;

    /// <summary>
    /// 柏青哥-6
    /// </summary>
    public const int PachiSlot = 6;

    /// <summary>
    /// 賽馬-7
    /// </summary>
    public const int HorseRacing = 7;

    /// <summary>
    /// 推幣機
    /// </summary>
    public const int Classic = 8;

    /// <summary>
    /// 大富翁
    /// </summary>
    public const int Monopoly = 9;

    /// <summary>
    /// 麻將賓果
    /// </summary>
    public const int MJBingo = 10;

    /// <summary>
    /// 捕魚機
    /// </summary>
    public const int FishHunter = 11;

    /// <summary>
    /// 捕魚機2
    /// </summary>
    public const int FishHunter2 = 12;

    /// <summary>
    /// 糖果星球
    /// </summary>
    public const int CandyPlanet = 13;
};
