/// <summary>
/// Listener for LoginBonusSubject. It subscribes in its constructor.
/// </summary>
public class LoginBonusObs : Observer
{	
	//======================================================
	//以下実装
	//======================================================
	
	//======================================================
	#region 実装

	//コンストラクタ
	public LoginBonusObs()
	{
		LoginBonusSubject.Instance.attachObserver( this );
	}

	/// <summary>
	/// The first read constructs the observer and attaches it.
	/// </summary>
	public static LoginBonusObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	private class Soloist
	{
		internal static readonly LoginBonusObs instance = new LoginBonusObs();
	}

	#endregion
}
