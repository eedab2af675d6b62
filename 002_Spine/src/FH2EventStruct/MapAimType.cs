namespace FH2EventStruct
{
    /// <summary>
    /// Aims of the map cannons.
    /// </summary>
    public enum MapAimType
    {
        LASER_AIM = 0,
        KING_AIM = 1,
    }
}
