/*
 * Holds the payment notification code 1000 and the ACTION.DOWNLOAD code 4375, plus one shared
 * PayMentSubject created lazily on the first read of Instance.
 */
using UnityEngine;

public class PayMentSubject : Subject
{
    public class ACTION
    {
        public const int DOWNLOAD = 4375;
    }

	public const int NotifyKind_ClosePayMent		= 1000;

    public PayMentSubject() : base( "PayMentSubject" )
    {
    }
    public static PayMentSubject Instance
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

        internal static readonly PayMentSubject instance = new PayMentSubject();
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.PAY_MENT;
    }	
}
