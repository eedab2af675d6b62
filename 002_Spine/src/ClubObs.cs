/*
 * Shared observer that attaches itself to ClubSubject.Instance when it is built, and carries one
 * click code, 4348, in its event_type class.
 */
using UnityEngine;

public class ClubObs : Observer
{
    public class event_type
    {
        public const int CLICK_LEADERBOARD_ANCHOR = 4348;
    }

    public ClubObs()
    {
        ClubSubject.Instance.attachObserver(this);
    }

    public static ClubObs Instance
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

        internal static readonly ClubObs instance = new ClubObs();
    }
}
