/// <summary>
/// One lottery combination: how many numbers are picked and drawn, the ticket count, and the
/// tickets for 1 to 6 matches.
/// </summary>
public class cs_lottery_combo_xml
{
    private int _id;
    private int _total_sel_number;
    private int _total_winning_number;
    private int _total_ticket;
    private int[] _total_ticket_match;

    public cs_lottery_combo_xml(int id, int total_sel_number, int total_winning_number, int total_ticket, int[] total_ticket_match)
    {
        _id = id;
        _total_sel_number = total_sel_number;
        _total_winning_number = total_winning_number;
        _total_ticket = total_ticket;
        _total_ticket_match = total_ticket_match;
    }

    public int getId { get { return _id; } }
}
