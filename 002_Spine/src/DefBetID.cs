using UnityEngine;

/// <summary>
/// set BetID into APK file
/// </summary>

class DefBetID
{
    /// <summary>
    /// Masks a bet id to its low byte, so 0x1C8 and 0xC8 both give 200; ids differing only above
    /// 0xFF collide.
    /// </summary>
    public const int PLAYAREA_BET_MASK = 0xFF;
    public const int PLAYAREA_BET_START = 1;
    public const int PLAYAREA_BET_SMALLMARIO_BASE_NUM = 200;

    public static readonly int PLAYAREA_NUM_OF_PAGES                = 6;    // slots default num of pages          
    public static readonly int PLAYAREA_NUM_OF_PAGES_VIP            = 3;    // vip slots default num of pages
    public static readonly int PLAYAREA_NUM_OF_PAGES_SCRATCH        = 3;    // scratch-ticket default num of pages

    // BigNum設計小遊戲, BetID大於200之後, 0~3為第1~4個小遊戲都算做PLAYAREA_NUM_OF_PAGES
}
