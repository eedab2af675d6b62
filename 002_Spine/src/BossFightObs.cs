/// <summary>
/// Singleton observer that attaches itself to BossFightSubject's shared instance while it is being
/// constructed.
/// </summary>
public class BossFightObs : Observer
{	
	public BossFightObs()
	{
		BossFightSubject.Instance.attachObserver( this );
	}

	public static BossFightObs Instance
	{
		get{ return Soloist.instance; }
	}
	
	private class Soloist
	{
		internal static readonly BossFightObs instance = new BossFightObs();
	}
}
