/*
 * Shared observer that attaches itself to LoginSubject.Instance when it is constructed, which
 * creates that subject first if needed.
 */
using UnityEngine;

public class LoginObs : Observer
{
    public LoginObs()
    {
        LoginSubject.Instance.attachObserver(this);
    }

    public static LoginObs Instance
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

        internal static readonly LoginObs instance = new LoginObs();
    }
}
