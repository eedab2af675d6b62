/*
 * Holds the two table-creation notification codes, 1000 and 1001, and one shared
 * SelectTableCreationSubject that Soloist creates the first time Instance is read.
 */
using UnityEngine;

public class SelectTableCreationSubject : Subject
{
    public SelectTableCreationSubject() : base("SelectTableCreationSubject")
    {
    }

    public static SelectTableCreationSubject Instance
    {
        get
        {
            return Soloist.instance;
        }
    }

    public const int NotifyKind_STCMonopoly = 1000;
    public const int NotifyKind_STCFH2 = 1001;

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.SELECT_TABLE_CREATION;
    }

    private class Soloist
    {
        static Soloist() { }
        public Soloist() { }

        internal static readonly SelectTableCreationSubject instance = new SelectTableCreationSubject();
    }
}
