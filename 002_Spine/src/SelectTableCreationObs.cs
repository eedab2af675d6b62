/*
 * Shared observer that registers itself with SelectTableCreationSubject.Instance in its
 * constructor, so creating it also creates that subject on first use.
 */
using UnityEngine;

public class SelectTableCreationObs : Observer
{
    public SelectTableCreationObs()
    {
        SelectTableCreationSubject.Instance.attachObserver(this);
    }

    public static SelectTableCreationObs Instance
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

        internal static readonly SelectTableCreationObs instance = new SelectTableCreationObs();
    }
}
