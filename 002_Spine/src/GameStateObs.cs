/*
 * Shared observer that attaches itself to GameStateSubject.Instance when it is built, and lists
 * the seat codes it works with.
 */
using UnityEngine;

public class GameStateObs : Observer
{
    // GameStateSubject codes of the pachislot seats.
    public enum NotifyKind
    {
        /// <summary>
        /// The values 4363 to 4368 come from the 43xx range, while BONUS_GAME_START reuses 1005
        /// from GameStateSubject; all of them need an (int) cast before comparing.
        /// </summary>
        BIG_WIN_START_HOW_MANY_TIMES = 4363,
        BIG_WIN_END = 4364,
        BIG_WIN_RESULT_END = 4365,
        DO_WIN_CHIPS = 4366,
        BONUS_GAME_START = GameStateSubject.NotifyKind_BonusGame,
        DO_MWGA = 4367,
        DO_MWLA = 4368,
    }

    public GameStateObs()
    {
        GameStateSubject.Instance.attachObserver(this);
    }

    public static GameStateObs Instance
    {
        get
        {
            return Soloist.instance;
        }
    }

    private class Soloist
    {
        static Soloist() { }
        public Soloist() { }

        internal static readonly GameStateObs instance = new GameStateObs();
    }
}
