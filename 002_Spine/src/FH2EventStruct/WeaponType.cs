namespace FH2EventStruct
{
    /// <summary>
    /// Weapons of fish hunter 2 (FH2Def.WEAPON_TYPE_*, the data sheet ids).
    /// </summary>
    public enum WeaponType
    {
        LASER_CANNON = FH2Def.WEAPON_TYPE_LASER,
        FIRE_BLAST = FH2Def.WEAPON_TYPE_FIREBLAST,
        THUNDER_HAMMER = FH2Def.WEAPON_TYPE_THOR_HAMMER,
        ELECTRIC_DRILL = FH2Def.WEAPON_TYPE_ELECTRIC_DRILL,
        BOMB_CANNON = FH2Def.WEAPON_TYPE_BOMB,
    }
}
