/*
 * Shared observer that registers itself with DailyPurchaseLimitSubject.Instance in its
 * constructor, so creating it also creates that subject on first use.
 */
using UnityEngine;

public class DailyPurchaseLimitObs : Observer
{
    public DailyPurchaseLimitObs()
    {
        DailyPurchaseLimitSubject.Instance.attachObserver(this);
    }

    public static DailyPurchaseLimitObs Instance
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

        internal static readonly DailyPurchaseLimitObs instance = new DailyPurchaseLimitObs();
    }
}
