namespace FH2EventStruct
{
    /// <summary>
    /// Fish ids of the octopus boss parts.
    /// </summary>
    public enum FishID
    {
        OCTOPUS_SCALE_P1 = 901,
        OCTOPUS_SCALE_P2 = 902,
        OCTOPUS_SCALE_P3 = 903,
    }
}
