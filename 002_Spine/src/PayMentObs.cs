/*
 * Shared observer that attaches itself to PayMentSubject.Instance when it is constructed, so its
 * first use also creates that subject if needed.
 */
using UnityEngine;

public class PayMentObs : Observer
{
    public PayMentObs()
    {
        PayMentSubject.Instance.attachObserver(this);
    }

    public static PayMentObs Instance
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

        internal static readonly PayMentObs instance = new PayMentObs();
    }
}
