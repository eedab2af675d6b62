/// <summary>
/// Ids shared by several games.
/// </summary>
public static class cs_global_data
{
    /// <summary>
    /// Keys of cs_game_control.isAutoSpinSkip (the same number is sent with the auto-skip setting).
    /// </summary>
    public enum SlotGameType
    {
        MJBINGO = 13,
    }

    /// <summary>
    /// Auto-skip option flags.
    /// </summary>
    public enum AutoSpinSkipMinLeve
    {
        BIG_WIN = 13,
    }

    public enum SLOT_ID
    {
        EIGHT = DefNineSquareSlotID.SUPEREIGHT,
    }
}
