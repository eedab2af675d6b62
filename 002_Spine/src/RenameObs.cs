/*
 * Shared observer that attaches itself to RenameSubject.Instance when it is constructed, building
 * that subject first if it does not yet exist.
 */
using UnityEngine;

public class RenameObs : Observer
{
    public RenameObs()
    {
        RenameSubject.Instance.attachObserver(this);
    }

    public static RenameObs Instance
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

        internal static readonly RenameObs instance = new RenameObs();
    }
}
