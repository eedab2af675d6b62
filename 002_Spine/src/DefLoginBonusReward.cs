/// <summary>
/// Reward types of the login bonus (1-based) and the first item id of their icons.
/// </summary>
public class DefLoginBonusReward
{
    public enum RWTP
    {
        _COINS = 1,
        _ITEM_CARD = 2,
        _MONOPOLY_TICKET = 3,
        _LUCKY_CARD = 4,
        _BINGO_HALL = 5,
        _CHESS_HALL = 6,
        _AVATAR_FRAME = 7,
    }

    // Item id of the icon of reward type n is _COINS_0 + n - 1.
    public enum RWTP_IMG
    {
        _COINS_0 = 900,
    }
}
