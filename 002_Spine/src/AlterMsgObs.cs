/*
 * Shared observer that attaches itself to AlterMessageSubject.Instance when it is built, so the
 * first read of Instance also creates that subject if it does not exist yet.
 */
using UnityEngine;

public class AlterMsgObs : Observer
{
    public AlterMsgObs()
    {
        AlterMessageSubject.Instance.attachObserver(this);
    }

    public static AlterMsgObs Instance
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

        internal static readonly AlterMsgObs instance = new AlterMsgObs();
    }
}
