/// <summary>
/// Message panel ids: opening an item card from the bag shows the item card alert.
/// </summary>
public enum CSMsgType
{
    MT_ITEM_CARD_OPEN_UI = (int)MessageId.itemCardAlert,
}
