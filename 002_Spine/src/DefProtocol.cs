/// <summary>
/// Join actions of the slot, roulette and pachislot action packets, and the client action that
/// takes a player from a game back to the lobby.
/// </summary>
public class DefProtocol
{
    public const uint CPAT_GAME_2_LOBBY = 173;

    public class MgID_SlotsFunc
    {
        public const int JOIN = 1;
    }

    public class MgID_RT_Action
    {
        public const int REQ_JOIN_GAME = 1;
    }

    public class MgID_PACHI_Action
    {
        public const int JOIN = 1;
    }
}
