/*
 * Holds nine-square slot ids and, in DefMainGameScaleToOldSettingID, a List and two bounds that
 * relate newer ids to older setting ids; the List import serves ExcIDs.
 */
using System.Collections.Generic;

class DefNineSquareSlotID
{
    public const int NS_FRUIT = 33;

    public const int NS_MAHJONG = 45;

    public const int NS_XIYOUJI = 57;

    public const int NS_PILI = 59;

    public const int NS_LUCKYDINER = 67;

    /// <summary>
    /// This has the same value, 86, as DefSpecialSlotID.SUPEREIGHT, and it is listed before
    /// NS_SHERLOCK at 85.
    /// </summary>
    public const int SUPEREIGHT = 86;

    public const int NS_SHERLOCK = 85;

    public const int NS_PANDA = 87;

    public const int NS_GOLDENPIG = 95;

    public const int NS_MOONRABBIT = 103;

    public const int NS_CRAZYFARM = 110;

    public const int NS_CASINOTYCOON = 113;

    public const int NS_THIRTEENBIRDS = 118;
};

/// <summary>
/// ExcIDs resolves to 86, 89 and 92, all below LARGEST_OLD_SETTING_ID of 93.
/// </summary>
class DefMainGameScaleToOldSettingID
{
    /// <summary>
    /// 新id全部歸屬到舊id的一個列表，共有幾個舊id
    /// </summary>
    public static readonly List<int> ExcIDs = new List<int>() { DefSpecialSlotID.SUPEREIGHT, DefSpecialSlotID.WYVERNEYES, DefSpecialSlotID.SPOOKYNIGHT };

    /// <summary>
    /// 最後一個舊id
    /// </summary>
    public const int LARGEST_OLD_SETTING_ID = 93;

    /// <summary>
    /// 用old setting連線的最後一個新ID
    /// </summary>
    public const int FINALLY_EXCEPTION_TO_OLD_SETTING_ID = 104;

}
