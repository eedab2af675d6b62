/*
 * Holds the notification codes of AlterMessageSubject and one shared instance of it, which the
 * nested Soloist holder builds lazily on the first read of Instance.
 */
using UnityEngine;

public class AlterMessageSubject : Subject
{
    /// <summary>
    /// The 434x codes are in the 43xx range, whose values do not repeat between these subject and
    /// observer classes.
    /// </summary>
    public const int SHOW_LINE_EACH_OVER = 4344;
    public const int TOP_CENTER_WIN_TEXT_DISPLAY_INIT = 4345;
    public const int SHOW_TYPE_PREPARE = 4346;

	/// <summary>
	/// The codes 999 to 1002 reuse values that other subjects also use (ChatSubject's
	/// NotifyKind_ChatClose is also 1000), so a code only has meaning together with its subject.
	/// </summary>
	public const int NotifyKind_CloseMessage				= 999;
	public const int NotifyKind_EmitCoin					= 1000;
	public const int NotifyKind_AutoNextState				= 1001;
	public const int NotifyKind_SetButtonsActive			= 1002;

    public AlterMessageSubject() : base("AlterMessageSubject")
    {
    }

    public static AlterMessageSubject Instance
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

        internal static readonly AlterMessageSubject instance = new AlterMessageSubject();
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.ALTER_MESSAGE;
    }
}
