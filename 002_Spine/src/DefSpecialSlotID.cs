class DefSpecialSlotID
{
    // 使用 mixed paytable 的視訊機
    public const int MARIO = 21;
    /// <summary>
    /// Ids here are machine ids in the same space as the other slot id lists, so a new id must not
    /// collide with an id in DefNineSquareSlotID, DefClassicSlotID or DefPachiSlotID.
    /// </summary>
    public const int ITALIAN_CUISINE = 71;
    public const int RICHBAR = 72;
    public const int JINPINGMEI = 76;
    public const int MEDUSA = 79;
    public const int POSEIDON = 82;
    public const int FORTUNE = 84;
    /// <summary>
    /// SUPEREIGHT, WYVERNEYES and SPOOKYNIGHT are referenced by
    /// DefMainGameScaleToOldSettingID.ExcIDs, so changing their values changes which ids map to old
    /// settings.
    /// </summary>
    public const int SUPEREIGHT = 86;
    public const int CLASSROULETTE = 88;
    public const int WYVERNEYES = 89;
    public const int HUGA = 90;
    public const int BEERGIRL = 91;
    public const int SPOOKYNIGHT = 92;
    /// <summary>
    /// PHOENIX (93) equals LARGEST_OLD_SETTING_ID, and FRANKENSTEIN (104) equals
    /// FINALLY_EXCEPTION_TO_OLD_SETTING_ID.
    /// </summary>
    public const int PHOENIX = 93;
    public const int LUCKYXMAS = 94;
    public const int KINGARTHUR = 98;
    public const int RICHDIVA = 100;
    public const int SANGUOHEROES = 101;
    public const int CABARETGIRL = 102;
    public const int FRANKENSTEIN = 104;
    /// <summary>
    /// The entries are not in numeric order; DRACULA (108) comes before 106 and 107, so scan the
    /// whole list when looking for a free id.
    /// </summary>
    public const int DRACULA = 108;
    public const int SANTAGIFT = 106;
    public const int RISINGTREASURE = 107;
    public const int CHILLI = 109;
    public const int RAGNAROK = 111;

    public const int MARIO3 = 112;
    public const int CANDYPLANET = 115;
    public const int ANGELHEART = 117;

    public const int LUCKYBUDDHA = 119;
};

class DefPachiSlotID
{
    public const int XIYU = 64;

    public const int PILI = 73;
};

class DefClassicSlotID
{
    /// <summary>
    /// Classic machine ids also live in the shared machine id space.
    /// </summary>
    public const int CS_CLASSIC = 7;

    public const int CS_SANTACLASSIC = 75;

    public const int CS_DIAMONDCLASSIC = 83;

    public const int CS_CUPIDCLASSIC = 96;

    public const int CS_WHITE_SNAKE = 99;

    public const int CS_BELLCLASSIC = 105;

    public const int CS_GOLDCLASSIC = 114;

    public const int CS_MOTORCLASSIC = 116;
};

/// <summary>
/// SP_FORTUNE has the same value as DefSpecialSlotID.FORTUNE (84), so a paytable id can equal a
/// machine id.
/// </summary>
class DefSpecialPaytableID
{
    /// <summary>
    /// Paytable for 5 different type of animals with 1x, 5x, 20x, 100x, 500x
    /// riches for corresponding number of symbols connected; this is 
    /// known as method 9 or around_world for 5R each.
    /// </summary>
    public const int SP_AROUNDWORLD = 74;

    /// <summary>
    /// Paytable for 5 different type of fruits with 1x, 2x, 3x, 5x, 10x 
    /// riches for corresponding number of symbols connected; this is known
    /// as method 10 or Diamond.
    /// </summary>
    public const int SP_DIAMOND = 78;

    /// <summary>
    /// Paytable for Super Gold Five Dragons, Five Dragons will be pay 1x, 10x,
    /// 100x 1000x 5000x separately
    /// </summary>
    public const int SP_FIVEDRAGONS = 80;


    /// <summary>
    /// 2台 9格子遊戲_一般不能用但特殊情況仍然可用之結彩牌表 
    /// </summary>
    public const int SP_FORTUNE = 84;
}
