/// <summary>
/// Gift reasons the friend page uses for sending a gift and for asking for one.
/// </summary>
public enum DefGiftBW
{
    _SENDING = cs_gift_def.GIFTSEND_REASON_DAILYGIFT,
    _ASKING = cs_gift_def.GIFTSEND_REASON_ASK,
}
