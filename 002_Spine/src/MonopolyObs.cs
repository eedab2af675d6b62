/*
 * Shared observer that attaches itself to MonopolySubject.Instance when it is constructed, so its
 * first use also builds that subject if needed.
 */
using UnityEngine;

public class MonopolyObs : Observer
{
    public MonopolyObs()
    {
        MonopolySubject.Instance.attachObserver(this);
    }

    public static MonopolyObs Instance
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

        internal static readonly MonopolyObs instance = new MonopolyObs();
    }
}
