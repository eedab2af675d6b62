/// <summary>
/// Win celebrations of one five-card poker seat. The seat logic is the one of
/// cs_pachiSlot_manager, which was written for this table (its display-end callbacks report to
/// the five-card poker server); the prize manager child of the seat prefab is bound the same way.
/// </summary>
public class cs_5Poker_manager : cs_pachiSlot_manager
{
    public void bind5PokerPrizeManager()
    {
        bindPachiSlotPrizeManager();
    }
}
