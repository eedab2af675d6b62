/// <summary>
/// Listener for LobbyTableSubject. It registers itself in its constructor.
/// </summary>
public class LobbyTableObs : Observer
{	
	public LobbyTableObs()
	{
		//このObserverではLobbyTableSubjectからの通知を受けとりたいので
		//あらかじめアタッチしておく
		LobbyTableSubject.Instance.attachObserver( this );
	}

	/// <summary>
	/// The first read constructs the observer and attaches it.
	/// </summary>
	public static LobbyTableObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	private class Soloist
	{
		internal static readonly LobbyTableObs instance = new LobbyTableObs();
	}
}
