/*
 * Shared observer that registers with AnimatorSubject.Instance in its constructor, which also
 * builds that subject on first use.
 */
using UnityEngine;

public class AnimatorObs : Observer
{
	public AnimatorObs ()
	{
		AnimatorSubject.Instance.attachObserver (this);
	}

	public static AnimatorObs Instance
	{
		get
		{
			return Soloist.instance;
		}
	}

	private class Soloist
	{
		static Soloist ()
		{
		}
		public Soloist ()
		{
		}

		internal static readonly AnimatorObs instance = new AnimatorObs ();
	}
}
