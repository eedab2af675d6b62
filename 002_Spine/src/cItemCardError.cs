/// <summary>
/// Result codes of an item card request (valueB of the item card require). The win-limit codes
/// are the board sizes they name (5x6 = 30, 7x7 = 49, 10x10 = 100), which the client also prints.
/// </summary>
public enum cItemCardError
{
    cERROR_ITEMCARD_NONE = 0,
    cERROR_ITEMCARD_NOT_FOUND = 1,
    cERROR_ITEMCARD_NO_EXPIRED = 2,
    cERROR_ITEMCARD_NO_USEING = 3,
    cERROR_WRONG_THEMEID = 4,
    cERROR_ITEMCARD_EXPIRED = 5,
    cERROR_ITEMCARD_USEING = 6,
    cERROR_VIP_LVL_LIMIT = 7,
    cERROR_WRONG_TABLE = 8,
    cERROR_BET_LVL_LIMIT = 9,
    cERROR_ITEMCARDLINE_NOT_FILL = 10,
    cERROR_ITEM_LIMIT_THEMEID = 11,
    cERROR_CARD_NOT_CORRECT_TIME = 12,
    cERROR_ITEMCARD_UNKNOWN = 13,
    cDEF_ITEM_CARD_BUY_LIMITE = 14,
    cDEF_ITEM_CARD_RANDOM_MEGA = 15,
    cDEF_ITEM_CARD_5X6_WIN_LIMIT = 30,
    cDEF_ITEM_CARD_7X7_WIN_LIMIT = 49,
    cDEF_ITEM_CARD_10X10_WIN_LIMIT = 100,
}
