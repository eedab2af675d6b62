namespace FH2EventStruct
{
    /// <summary>
    /// Flags of a fish's map data.
    /// </summary>
    public enum FishFlag
    {
        GEN_FISH = FH2Def.FIHS2_DATA_FLAG_SUMMON,
    }
}
