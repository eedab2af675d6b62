/*
 * Shared observer that attaches itself to PachislotSubject.Instance when it is built, so creating
 * it also creates that subject on first use.
 */
using UnityEngine;

public class PachislotObs : Observer
{
    public PachislotObs()
    {
        PachislotSubject.Instance.attachObserver(this);
    }

    public static PachislotObs Instance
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

        internal static readonly PachislotObs instance = new PachislotObs();
    }
}
