/// <summary>
/// Game ids the player log tells apart. The slot-type ids are the slot-family ids of DefGameID
/// other than the video slot (3), which the log switch names by number.
/// </summary>
public enum eGameID
{
    EMPTY = DefGameID.LOBBY,
    JUNGLE = DefGameID.MATCH3,
    PHARAOH = DefGameID.PAYLINEMAG,
    CORNUCOPIA = DefGameID.MATCH4,
    ARISTOCRAT = DefGameID.CLASSIC,
    MUMMY = DefGameID.CLUSTER,
    OLYMPUS = DefGameID.GAMEID_PROB_SLOT,
    KENO = DefGameID.BINGO,
    MAHJONG = DefGameID.MJBINGO,
    MONOPOLY = DefGameID.MONOPOLY,
    SCRATCH = DefGameID.SCRATCH,
}
