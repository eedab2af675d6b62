/*
 * Holds the animator notification codes and one shared AnimatorSubject built lazily through
 * Soloist.
 */
using UnityEngine;

public class AnimatorSubject : Subject
{
    /// <summary>
    /// Equals 2001, the clip-ended code; C# allows a const to refer to another const declared
    /// further down.
    /// </summary>
    public const int ON_ANIMATION_EVENT = NotifyKind_AnimationClipEnded;

	/// <summary>
	/// Start (2000) and End (2010) are the outer values of this class's 20xx codes, and 2001 lies
	/// between them.
	/// </summary>
	public const int NotifyKind_Start 					= 2000;
	public const int NotifyKind_AnimationClipEnded		= 2001;
	public const int NotifyKind_End						= 2010;

    public AnimatorSubject() : base("AnimatorSubject")
    {
    }

    public static AnimatorSubject Instance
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

        internal static readonly AnimatorSubject instance = new AnimatorSubject();
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.ANIMATOR;
    }
}
