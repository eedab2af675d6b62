/// <summary>
/// Slot ids of the machines whose UI bundle has another name.
/// </summary>
public class cs_b_def
{
    public enum e_SlotID
    {
        UNIT_NINESQUARE = DefNineSquareSlotID.NS_FRUIT,
        UNIT_MAHJONG = DefNineSquareSlotID.NS_MAHJONG,
        UNIT_XIYOUJI = DefNineSquareSlotID.NS_XIYOUJI,
        SLOT_MASTER_UNIT_XIYOUJI = 58,
        UNIT_PILI = DefNineSquareSlotID.NS_PILI,
        UNIT_LUCKYDINER = DefNineSquareSlotID.NS_LUCKYDINER,
        UNIT_SHERLOCK = DefNineSquareSlotID.NS_SHERLOCK,
        PACHI_SLOT_ATLAS = DefPachiSlotID.XIYU,
        PACHI_SLOT_PILI = DefPachiSlotID.PILI,
    }
}
