/*
 * One winning line: its ID, symbol, symbol count, locations and payout.
 */
using UnityEngine; //for print


public class SlotsWinLineData
{
    public int win_line_id;
    public int win_symbol;
    public int win_symbol_number;
    public int[] win_locIDs;
    public uint win_payout;
}
