/// <summary>
/// Reel manager of the candy planet (cluster) machine. At the end of the free spins every plate
/// clears off the board and reports it; once all have, the player's client asks the server for
/// the free-spin result.
/// </summary>
public class cs_slot_manager_candy_planet : cs_slot_manager
{
    private int _clean_count = 0;

    public void freeSpinCleanEnd()
    {
        _clean_count++;
        if (_clean_count < _width * _height)
            return;
        _clean_count = 0;
        if (isPlayer())
            cs_net_sender_slots.getInstance.sendAction(APIProtocol.Value.SUB_ACTION_CHECK_FREE_SPIN_RESULT, 0, 0);
    }
}
