/*
 * Holds the two emotion notification codes, 999 and 1000, and one shared EmotionSubject that
 * Soloist creates lazily on the first read of Instance.
 */
using UnityEngine;

public class EmotionSubject : Subject
{
	public const int NotifyKind_IsOpenEmo		= 999;
	public const int NotifyKind_SelectEmo			= 1000;

    public EmotionSubject() : base( "EmotionSubject" )
    {
    }

    public static EmotionSubject Instance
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

        internal static readonly EmotionSubject instance = new EmotionSubject();
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.EMOTION;
    }
}
