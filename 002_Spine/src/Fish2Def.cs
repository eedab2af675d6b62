/// <summary>
/// Fish hunter 2 seat, shot and card numbers of FH2Services. Server seats are 1 to 4; seats 3 and 4
/// sit at the top, and their view is turned by 180 degrees.
/// </summary>
public class Fish2Def
{
    public const int SIT_DOWN_SEAT_ID_MIN = 1;
    public const int PLAYER_FIRST_SEAT_ID_POS_1 = 3;
    public const int FIXED_POS_POS_1 = 180;
    public const int FIXED_POS_POS_2 = 0;

    // Direction type of a range shot (FH2Def.SHOOT_TYPE_*): an angle, or a point.
    public const int DIRECTION_TYPE_ANGLE = FH2Def.SHOOT_TYPE_DIRECTION;
    public const int DIRECTION_TYPE_POSITION = FH2Def.SHOOT_TYPE_POINT;

    // Weapon cards whose whole list raises the weapon card event.
    public const int WEAPON_STRAIGHT_CARD_ID = FH2Def.CARD_ATK_LASTER;
    public const int WEAPON_CHAIN_ATK_CARD_ID = FH2Def.CARD_ATK_LIGHTNING;
    public const int WEAPON_NUCLEAR_CARD_ID = FH2Def.CARD_ATK_BOMB;
}
