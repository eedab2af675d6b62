/// <summary>
/// Message ids the slot managers queue and then wait for on screen: the free spin total and the
/// grand and major jackpot wins.
/// </summary>
public class cs_ngui_message
{
    public const int FREE_SPIN_TOTAL = (int)MessageId.FreeSpinEnd;
    public const int LE_MANS25_JACKPOT_GRAND = (int)MessageId.TypeGrandWin;
    public const int LUCKY_BUDDAH_JACKPOT_MAJOR = (int)MessageId.TypeMajorWin;
}
