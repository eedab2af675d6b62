/*
 * Shared observer that attaches itself to UnionsBattleSubject.Instance when it is built, creating
 * that subject first if needed.
 */
using UnityEngine;

public class UnionsBattleObs : Observer
{
	public UnionsBattleObs()
	{
		UnionsBattleSubject.Instance.attachObserver(this);
	}
	
	public static UnionsBattleObs Instance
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
		
		internal static readonly UnionsBattleObs instance = new UnionsBattleObs();
	}
}
