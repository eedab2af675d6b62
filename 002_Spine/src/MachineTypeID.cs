/// <summary>
/// Slot ids of the nine-square machines (the values of DefNineSquareSlotID), named as the
/// nine-square scene picks its manager, menu and paytable by them.
/// </summary>
public enum MachineTypeID
{
    SLOT_FREESPIN_NORMAL = DefNineSquareSlotID.NS_FRUIT,
    SLOT_FREESPIN_MAHJONG = DefNineSquareSlotID.NS_MAHJONG,
    HAPPY_MAHJONG = DefNineSquareSlotID.NS_XIYOUJI,
    SUPER_MAHJOGN = DefNineSquareSlotID.NS_PILI,
    NINESQUARE_LUCKYLOVE = DefNineSquareSlotID.NS_LUCKYDINER,
    NINESQUARE_KYLIN = DefNineSquareSlotID.NS_SHERLOCK,
    NINESQUARE_KING = DefNineSquareSlotID.SUPEREIGHT,
    NINESQUARE_PANDA = DefNineSquareSlotID.NS_PANDA,
    MOONRABBIT = DefNineSquareSlotID.NS_GOLDENPIG,
    NINESQUARE_GOLDENRABBIT = DefNineSquareSlotID.NS_MOONRABBIT,
    NINESQUARE_LINDWURM = DefNineSquareSlotID.NS_CRAZYFARM,
    NINESQUARE_CASINOTYPCOON = DefNineSquareSlotID.NS_CASINOTYCOON,
    NINESQUARE_MOONDINER = DefNineSquareSlotID.NS_THIRTEENBIRDS,
}
