/*
 * Shared observer that attaches itself to ChatSubject.Instance when it is constructed, creating
 * that subject first if it does not yet exist.
 */
using UnityEngine;

public class ChatObs : Observer
{
    public ChatObs()
    {
        ChatSubject.Instance.attachObserver(this);
    }

    public static ChatObs Instance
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

        internal static readonly ChatObs instance = new ChatObs();
    }
}
