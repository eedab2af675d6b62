using UnityEngine;

/// <summary>
/// Shared listener for GameStateSubject events. It registers itself when it is constructed.
/// </summary>
public class GameStateObs : Observer
{
    public GameStateObs()
    {
        // Reading Instance here creates the subject first if needed, so the subject always exists
        // before this observer attaches.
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

        /// <summary>
        /// Created on first access, so this observer is not registered until something reads
        /// GameStateObs.Instance.
        /// </summary>
        internal static readonly GameStateObs instance = new GameStateObs();
    }
}
