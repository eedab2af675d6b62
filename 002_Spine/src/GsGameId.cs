/// <summary>
/// Game ids of the big-win messages. Mario is the little Mary game (DefGameID.SMALLMARIO); the
/// themed machines have ids of their own above the game ids of DefGameID.
/// </summary>
public enum GsGameId
{
    MARIO = DefGameID.SMALLMARIO,
    MUTDRAGONDOOR = 101,
    SPECIAL_FAFA = 102,
    MUTJEWELEGYPT = 103,
    BIANFU = 104,
    ROMANCE = 105,
    BUDDHABLESS = 106,
    PIRATECAPTAIN = 107,
    STEALTHY = 108,
    PIRATE = 109,
}
