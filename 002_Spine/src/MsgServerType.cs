/// <summary>
/// Login bonus values of the server: the reward track claimed (0 free) and the payment state of the
/// paid track (2 accepted).
/// </summary>
public class MsgServerType
{
    public enum _on_req_login_bonus_get
    {
        _free_reward = 0,
    }

    public enum _on_req_login_bonus_new_type
    {
        _payment_accept = 2,
    }
}
