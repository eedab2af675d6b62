/*
 * Holds the rename notification codes and one shared RenameSubject built lazily through Soloist.
 */
using UnityEngine;

public class RenameSubject : Subject
{
    /// <summary>
    /// StartRename is an enum alias of NotifyKind_OpenRename (1000), so it needs an (int) cast
    /// before comparing with the constants.
    /// </summary>
    public enum FieldKind
    {
        StartRename = NotifyKind_OpenRename,
    }

	public const int NotifyKind_OpenRename		= 1000;
	public const int NotifyKind_FinishRename	= 1001;

    public RenameSubject() : base( "RenameSubject" )
    {
    }

    public static RenameSubject Instance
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

        internal static readonly RenameSubject instance = new RenameSubject();
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.RENAME;
    }
}
