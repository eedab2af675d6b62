/// <summary>
/// Subject for hint messages with two codes, 1000 and 1001, reported as SubjectKind.HINT through
/// one shared Instance.
/// </summary>
public class HintSubject : Subject 
{ 

	// @desc 過排程提示
	public const int NotifyKind_ShowOverRankHint		= 1000;
	// @desc achi提示
	public const int NotifyKind_ShowAchiHint			= 1001;

	public HintSubject() : base( "HintSubject"){ }


	public static HintSubject Instance
	{
		get{ return Soloist.instance; }
	}

	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.HINT;
	}
	
	private class Soloist
	{
		internal static readonly HintSubject instance = new HintSubject();
	}
}
