/// <summary>
/// Action types of the pachislot action packet. Join (DefProtocol.MgID_PACHI_Action.JOIN) is 1.
/// </summary>
public class protocol_pachi
{
    public class pachi_action_protocol
    {
        public const int PA_ACTION_SITDOWN = 2;
    }
}
