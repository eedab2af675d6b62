/// <summary>
/// Client actions of the top bar's share and stop-bet buttons.
/// </summary>
public class cs_def_net_control
{
    public enum c_request_client_action
    {
        get_share_money = 165,
        stop_bet = 166,
        stop_bet_horse_racing = 167,
    }
}
