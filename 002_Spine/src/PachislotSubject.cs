/*
 * Holds the single pachislot notification code, 1000, and one shared PachislotSubject that Soloist
 * builds lazily when Instance is first read.
 */
using UnityEngine;

public class PachislotSubject : Subject
{
    public PachislotSubject() : base("PachislotSubject")
    {
    }

    public static PachislotSubject Instance
    {
        get
        {
            return Soloist.instance;
        }
    }

	public const int NotifyKind_Play				= 1000;

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.PACHISLOT;
    }

    private class Soloist
    {
        static Soloist() { }
        public Soloist() { }

        internal static readonly PachislotSubject instance = new PachislotSubject();
    }
}
