/*
 * Shared observer that attaches itself to EmotionSubject.Instance when it is constructed, building
 * that subject first if it does not exist yet.
 */
using UnityEngine;

public class EmotionObs : Observer
{
    public EmotionObs()
    {
        EmotionSubject.Instance.attachObserver(this);
    }

    public static EmotionObs Instance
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

        internal static readonly EmotionObs instance = new EmotionObs();
    }
}
