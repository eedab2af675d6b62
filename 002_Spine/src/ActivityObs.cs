/// <summary>
/// Singleton observer that, when first built, attaches itself to the shared ActivitySubject so it
/// receives that subject's activity notifications.
/// </summary>
public class ActivityObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	//コンストラクタ
	public ActivityObs()
	{
		ActivitySubject.Instance.attachObserver( this );
	}

	public static ActivityObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	private class Soloist
	{
		internal static readonly ActivityObs instance = new ActivityObs();
	}

	#endregion
}
