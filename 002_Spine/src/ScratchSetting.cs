/// <summary>
/// Scratch card ids and prize types of the paytable.
/// </summary>
public class ScratchSetting
{
    public enum ID
    {
        FEATURE = 1,
    }

    public enum PrizeType
    {
        STAGE = 12,
    }
}
