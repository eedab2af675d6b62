/// <summary>
/// Jackpot rates of a probability slot, one entry per (prize, bet): priceID[i] is the jackpot
/// (1 grand, 2 major), betID[i] the bet and rate[i] its rate.
/// </summary>
public class cs_slots_jp_winrate
{
    public int[] priceID;
    public uint[] betID;
    public int[] rate;
}
