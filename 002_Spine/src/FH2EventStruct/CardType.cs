namespace FH2EventStruct
{
    /// <summary>
    /// Card kinds of a fish hunter 2 card notify (FH2Def.CARD_NOTIFY_TYPE_*).
    /// </summary>
    public enum CardType
    {
        CONTINUOUS_SHOOT = FH2Def.CARD_NOTIFY_TYPE_LOCK,
        ACCELERATE = FH2Def.CARD_NOTIFY_TYPE_ACCELERATE,
        PEEL_SKIN = FH2Def.CARD_NOTIFY_TYPE_FROZEN,
        LASER_CANNON = FH2Def.CARD_NOTIFY_TYPE_WEAPON_LASER,
        ELECTRIC_DRILL = FH2Def.CARD_NOTIFY_TYPE_WEAPON_DRILL,
        BOMB_CANNON = FH2Def.CARD_NOTIFY_TYPE_WEAPON_BOMB,
    }
}
