/// <summary>
/// Celebration states of the gold gummy bears (lucky buddha) manager, the state numbers of
/// cs_slot_manager: 2 big win, 5 mega win, 6 grand, 7 major.
/// </summary>
public class cs_slot_data_gold_gummy_bears
{
    public const int kBigWin = 2;
    public const int kMegaWin = 5;
    public const int kGrand = 6;
    public const int kMajor = 7;
}
