/// <summary>
/// Game state notices (GameStateSubject notify kinds) a slot manager sends: the reels have all
/// stopped (1015, as cs_classic_manager_whitesnake sends it) and the seat's win is known (999
/// with seat id and win, as cs_slot_manager.afterStop sends it).
/// </summary>
public class cs_game_state_main
{
    public class ENUM
    {
        public enum FSM
        {
            PLAYER_BINGO = GameStateSubject.NotifyKind_SpinFinish,
            CHECK_SLOT_SPINNING = GameStateSubject.NotifyKind_VipSubAnimationFinish,
        }
    }
}
