/// <summary>
/// Paytable creation channel, with one kind per game family from 1000 to 1006.
/// </summary>
public class PaytableCreateSubject : Subject  
{  
    public const int SHOW_PAYTABLE = NotifyKind_PCFishHunter2;
    public enum Event
    {
        ShowPaytable = NotifyKind_PCFishHunter,
    }
    public class NotifyType
    {
        public const int Click = NotifyKind_PCMJBingo;
    }

	// @desc 通知大富翁源代碼
	public const int NotifyKind_PCMonopoly               = 1000;

	// @desc 通知 Slot 源代碼
	public const int NotifyKind_PCSlot                   = 1001;

	// @desc 通知 九宮格 源代碼
	public const int NotifyKind_PCNinesquare             = 1002;

	// @desc Classic
	public const int NotifyKind_PCClassic                = 1003;

	// @desc 通知 audition程式碼
	public const int NotifyKind_PCMJBingo                = 1004;

	// @desc 通知 Invaders程式碼
	public const int NotifyKind_PCFishHunter             = 1005;

	// @desc 通知 Hunter 2.0 程式碼
	public const int NotifyKind_PCFishHunter2            = 1006;

	public PaytableCreateSubject() : base( "PaytableCreateSubject"){ }

	/// <summary>
	/// A single shared instance, built on first access.
	/// </summary>
	public static PaytableCreateSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subject
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		// RULE_CREATION is the kind name used here, even though the class is named after paytable
		// creation.
		return SubjectKind.RULE_CREATION;
	}
	
	/// <summary>
	/// 內部, Instance
	/// </summary>
	private class Soloist
	{
		internal static readonly PaytableCreateSubject instance = new PaytableCreateSubject();
	}
}
